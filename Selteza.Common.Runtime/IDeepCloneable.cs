/*
 * Declares a generic contract for returning an independent deep copy of type T.
 */
namespace Selteza.Common.Runtime
{
    public interface IDeepCloneable<T>
    {
        T DeepClone();
    }
}
