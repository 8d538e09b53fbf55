/*
 * Exposes a point charge to agent scripts. Each member forwards to an IPointChargeAction that is
 * resolved from the dependency injection container on first use and then kept for the life of this
 * component. BindComponent has to run before the other calls can reach a component.
 */
using AgentSystem;
using Autofac;
using UnityEngine;
using AgentAttributeInCSharp;
using ASEVLabElectricFieldEngine;
using Nd.Vlab.ElectrofieldEngine;

namespace AgentSystemExtension
{
    /// <summary>
    /// Point Charge Agent Component
    /// Provides functions:
    /// 1. Bind point charge components
    /// 2. Modify point charge properties
    /// </summary>
    public class AgentComponent_PointChargeAction : AgentComponentBase, IPointChargeAction, IBaseElectricfieldAction
    {
        /// <summary>
        /// Cached action instance. It is null until action is first read.
        /// </summary>
        protected IPointChargeAction _action;

        /// <summary>
        /// Virtual so a subclass can supply a different action. The resolve happens on first member
        /// access, not at construction.
        /// </summary>
        protected virtual IPointChargeAction action
        {
            get
            {
                if (_action == null)
                {
                    // Resolved once per component instance, so the binding made through
                    // BindComponent carries over to later calls.
                    _action = DependencyInjection.Container.Resolve<IPointChargeAction>();
                }
                return _action;
            }
        }

        #region IPointChargeAction Methods

        /// <summary>
        /// Component ID
        /// </summary>
        [AgentAttriInProperty(isreplicate = true)]
        public string ID
        {
            // Reads through to the action on every access rather than holding a copy.
            get => action.ID;
        }

        /// <summary>
        /// Component Type
        /// </summary>
        [AgentAttriInProperty(isreplicate = true)]
        public int Type
        {
            get => action.Type;
        }

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public bool ChangeProperty(string json_property)
        {
            return action.ChangeProperty(json_property);
        }
        #endregion

        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public bool BindComponent(string compId)
        {
            return action.BindComponent(compId);
        }
    }
}
