using AgentSystem;
using Autofac;
using UnityEngine;
using AgentAttributeInCSharp;
using ASEVLabElectricFieldEngine;
using Nd.Vlab.ElectrofieldEngine;
using NLua;
using ASETool;

namespace AgentSystemExtension
{
    /// <summary>
    /// Electric Field Probe Agent Component
    ///
    /// Features:
    /// 1. Bind an electric field probe component by ID
    /// 2. Change the probe's properties and position
    /// 3. Listen to electric field change events
    /// </summary>
    public class AgentComponent_ElectricfieldProbe : AgentComponentBase, IElectricProbeAction, IBaseElectricfieldAction
    {
        /// <summary>
        /// Each agent resolves its own instance because ElectricProbeAction is registered with
        /// Singleton = false; sharing one would make every probe agent bind the same probe.
        /// </summary>
        protected IElectricProbeAction _action;

        protected virtual IElectricProbeAction action
        {
            get
            {
                if (_action == null)
                {
                    _action = DependencyInjection.Container.Resolve<IElectricProbeAction>();
                }
                return _action;
            }
        }

        #region IElectricProbeAction Methods

        /// <summary>
        /// Component ID
        /// </summary>
        [AgentAttriInProperty(isreplicate = true)]
        public string ID
        {
            // Empty string until BindComponent succeeds.
            get => action.ID;
        }

        /// <summary>
        /// Component Type
        /// </summary>
        [AgentAttriInProperty(isreplicate = true)]
        public int Type
        {
            // -1 until BindComponent succeeds, otherwise a value of ElectricType.
            get => action.Type;
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public bool ChangeProperty(string json_property)
        {
            return action.ChangeProperty(json_property);
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public void ChangePosition(Vector3 pos)
        {
            action.ChangePosition(pos);
        }

        /// <summary>
        /// Overload for scripts that pass plain numbers instead of a Vector3; it behaves the same
        /// as the Vector3 version.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public void ChangePosition(float x, float y, float z)
        {
            action.ChangePosition(new Vector3(x, y, z));
        }

        #endregion

        /// <summary>
        /// Must succeed before ChangeProperty, ChangePosition or callback registration take effect;
        /// until then those calls only log an error.
        /// </summary>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public bool BindComponent(string compId)
        {
            return action.BindComponent(compId);
        }

        /// <summary>
        /// The listener that BindFieldChangeCallback added last
        /// </summary>
        System.Action<string, Vector3> fieldChangeCallback;

        /// <summary>
        /// Bind electric field change callback (Lua closure style)
        /// </summary>
        /// <param name="cb">Lua function callback, params: id (string), value (Vector3 electric field vector)</param>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public void BindFieldChangeCallback(LuaFunction cb)
        {
            if (cb != null)
            {
                // The wrapper is stored so that binding again replaces the earlier listener.
                if (fieldChangeCallback != null)
                {
                    UnregisterElectricChangeCallback(fieldChangeCallback);
                }
                fieldChangeCallback = (string id, Vector3 value) =>
                {
                    ColoredLogger.LogDebug(Color.cyan, "ElectricfieldEngine <<<=== ElectricfieldProbe.ElectricChangeCallback: Field = {0}, Id = {1}", value.ToString("G6"), id);
                    // The owner's instance table goes first so the Lua function receives it as
                    // self, followed by id and value.
                    cb.Call(Owner.insTable, id, value);
                };
                RegisterElectricChangeCallback(fieldChangeCallback);
            }
        }

        /// <summary>
        /// Register electric field change callback
        /// </summary>
        public void RegisterElectricChangeCallback(System.Action<string, Vector3> callback)
        {
            action.RegisterElectricChangeCallback(callback);
        }

        /// <summary>
        /// Unregister electric field change callback
        /// </summary>
        public void UnregisterElectricChangeCallback(System.Action<string, Vector3> callback)
        {
            action.UnregisterElectricChangeCallback(callback);
        }
    }
}
