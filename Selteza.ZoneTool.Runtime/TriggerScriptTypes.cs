/*
 * Ways ZoneComponent can give a generated zone its trigger behaviour.
 */
namespace Selteza.ZoneTool.Runtime
{
    public enum TriggerScriptTypes
    {
        Prefab,
        GameObjectInstance,
        SendMessage
    }
}
