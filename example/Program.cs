using AgentSystem;
using AgentSystemExtension;
using NLua;

namespace Example
{
    /// <summary>
    /// Does the agent host's part, and no more: one agent carrying the three electric field
    /// components, whose Lua script, named by the first argument, is run
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            using (var lua = new Lua())
            {
                lua.LoadCLRPackage();
                lua.DoString("import('Stubs', 'UnityEngine')");
                lua.NewTable("agent");
                var agent = new Agent { insTable = lua.GetTable("agent") };
                lua["engine"] = new AgentComponent_ElectricFieldEngine { Owner = agent };
                lua["charge"] = new AgentComponent_PointChargeAction { Owner = agent };
                lua["probe"] = new AgentComponent_ElectricfieldProbe { Owner = agent };
                lua.DoFile(args[0]);
            }
        }
    }
}
