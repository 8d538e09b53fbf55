/*
 * Shared base for the per-component actions. A subclass's BindComponent stores an engine component
 * in elec_comp, and ID, Type and ChangeProperty then read from it or forward to it. Before a bind
 * succeeds, ID gives an empty string, Type gives -1, and ChangeProperty logs an error and returns
 * false.
 */
using System;
using Autofac;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nd.Vlab.ElectrofieldEngine;
using ASETool;

namespace ASEVLabElectricFieldEngine
{
    /// <summary>
    /// Base class for electric field component Actions
    /// </summary>
    abstract class BaseElectricfieldAction : IBaseElectricfieldAction
    {
        /// <summary>
        /// Only a subclass's BindComponent sets this. It stays null until a bind succeeds.
        /// </summary>
        protected BaseElectricComponent elec_comp;
        public string ID
        {
            get
            {
                return elec_comp != null ? elec_comp.Id : "";
            }
        }
        public int Type
        {
            get
            {
                return elec_comp != null ? elec_comp.Type : -1;
            }
        }


        /// <summary>
        /// Modify parameters (including state switching information)
        /// </summary>
        public bool ChangeProperty(string json_property)
        {
            // Empty JSON is rejected before the bind check, so it fails even on a bound action.
            if (string.IsNullOrEmpty(json_property))
            {
                ColoredLogger.LogError(Color.cyan, $"BaseElectricfieldAction.ChangeProperty: property is null or empty");
                return false;
            }

            if (elec_comp != null)
            {
                ColoredLogger.LogDebug(Color.cyan, "ElectricfieldEngine ===>>> BaseElectricfieldAction.ChangeProperty = {0}, Id = {1}", json_property, ID);
                // The result is whatever the bound component reports for this JSON.
                return elec_comp.ChangeProperty(json_property);
            }

            ColoredLogger.LogError(Color.cyan, $"BaseElectricfieldAction.ChangeProperty: BindComponent First!");
            return false;
        }

        /// <summary>
        /// Get corresponding element component and bind
        /// </summary>
        public abstract bool BindComponent(string compId);
    }
}
