/*
 * Flags choosing rebuilds during editor play, in builds, or both.
 */
using System;

namespace Selteza.BoundaryTool.Runtime
{
    [Flags]
    public enum BoundaryUpdateFlags { Editor = 1, Runtime = 2 }
}
