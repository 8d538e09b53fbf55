// Stand-in for the agent host's AgentAttributeInCSharp attributes, which are not rebuilt here:
// plain markers on the members that agent scripts reach.
using System;

namespace AgentAttributeInCSharp
{
    public enum LUAACCESSTYPE
    {
        Client,
    }

    public enum FUNCNETPRO
    {
        RUN_NETWORK_DEFAULT,
    }

    /// <summary>
    /// Marks a method that agent scripts call
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class AgentAttriInFunction : Attribute
    {
        public LUAACCESSTYPE LuaAccess { get; set; }
        public FUNCNETPRO FuncNetPro { get; set; }
    }

    /// <summary>
    /// Marks a property that agent scripts read
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AgentAttriInProperty : Attribute
    {
        public bool isreplicate { get; set; }
    }
}
