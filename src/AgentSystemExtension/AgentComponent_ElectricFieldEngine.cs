using AgentSystem;
using Autofac;
using UnityEngine;
using AgentAttributeInCSharp;
using ASEVLabElectricFieldEngine;

namespace AgentSystemExtension
{
    /// <summary>
    /// Electric Field Engine Agent Component
    /// Provides functions:
    /// 1. Create and destroy electric field components
    /// 2. Get electric field strength at specified points
    /// </summary>
    public class AgentComponent_ElectricFieldEngine : AgentComponentBase, IElectricFieldEngineAction
    {
        /// <summary>
        /// Resolved lazily on first use rather than in a constructor, so the container only has to
        /// be ready by the first script call. ElectricFieldEngineAction is registered as a
        /// singleton, so every component shares one engine service.
        /// </summary>
        private IElectricFieldEngineAction _action;
        private IElectricFieldEngineAction action
        {
            get
            {
                if (_action == null)
                {
                    _action = DependencyInjection.Container.Resolve<IElectricFieldEngineAction>();
                }
                return _action;
            }
        }

        /// <summary>
        /// Create electric field component
        /// </summary>
        /// <param name="compType">Component type: 1 = PointCharge, 2 = ElectricProbe</param>
        /// <param name="properties">Initial property JSON (optional)</param>
        /// <returns>Component ID, returns empty on failure</returns>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public string CreateElectricComponent(int compType, string properties)
        {
            // Any compType other than 1 or 2 yields an empty string instead of throwing, so
            // scripts must test the returned ID before using it.
            return action.CreateElectricComponent(compType, properties);
        }

        /// <summary>
        /// Destroy electric field component
        /// </summary>
        /// <param name="compId">Component ID</param>
        /// <returns>Whether destruction succeeded</returns>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public bool DestroyElectricComponent(string compId)
        {
            // The call is forwarded as is; the engine decides what an unknown or already destroyed
            // ID returns.
            return action.DestroyElectricComponent(compId);
        }

        /// <summary>
        /// Get electric field strength at specified point
        /// </summary>
        /// <param name="pos">3D coordinate point</param>
        /// <returns>Electric field strength vector</returns>
        [AgentAttriInFunction(LuaAccess = LUAACCESSTYPE.Client, FuncNetPro = FUNCNETPRO.RUN_NETWORK_DEFAULT)]
        public Vector3 GetElectricField(Vector3 pos)
        {
            return action.GetElectricField(pos);
        }
    }
}
