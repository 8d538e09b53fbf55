// Stand-in for the agent host's AgentSystem types, which are not rebuilt here: an agent with its
// Lua instance table, and the base of the components it carries.
using NLua;

namespace AgentSystem
{
    /// <summary>
    /// An agent of the host
    /// </summary>
    public class Agent
    {
        /// <summary>
        /// The agent's Lua instance table, handed to Lua callbacks as self
        /// </summary>
        public LuaTable insTable;
    }

    /// <summary>
    /// Base of the components that an agent carries and its script calls
    /// </summary>
    public abstract class AgentComponentBase
    {
        /// <summary>
        /// The agent that carries this component
        /// </summary>
        public Agent Owner { get; set; }
    }
}
