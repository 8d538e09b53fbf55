using System;
using System.Reflection.Emit;
using UnityEngine;

namespace ASEVLabElectricFieldEngine
{
    /// <summary>
    /// Electric field component type
    /// </summary>
    public enum ElectricType
    {
        /// <summary>
        /// The numeric values are the compType accepted by CreateElectricComponent, so changing
        /// them breaks scripts that pass 1 or 2.
        /// </summary>
        PointCharge = 1,    // Point charge
        ElectricProbe = 2,  // Electric field probe
    }

    /// <summary>
    /// Electric field engine global service interface
    /// </summary>
    public interface IElectricFieldEngineAction
    {
        /// <summary>
        /// Dynamically create electric field component
        /// </summary>
        /// <param name="compType">Component type, corresponds to the ElectricType enum</param>
        /// <param name="properties">Initial construction JSON property string (optional)</param>
        /// <returns>Component ID, generated internally by Engine, returns empty on failure</returns>
        string CreateElectricComponent(int compType, string properties);
        /// <summary>
        /// Removes the component from the engine. Actions already bound to it keep their reference.
        /// </summary>
        bool DestroyElectricComponent(string compId);
        Vector3 GetElectricField(Vector3 pos);
    }

    /// <summary>
    /// Electric field component base interface
    /// </summary>
    public interface IBaseElectricfieldAction
    {
        string ID { get; }
        int Type { get; }
        bool ChangeProperty(string json_property);
        /// <summary>
        /// Returns false for an empty ID, an unknown ID, or a component of the wrong kind.
        /// </summary>
        bool BindComponent(string compId);
    }

    /// <summary>
    /// Point charge interface
    /// </summary>
    public interface IPointChargeAction : IBaseElectricfieldAction
    {
    }

    /// <summary>
    /// Electric field probe interface
    /// </summary>
    public interface IElectricProbeAction : IBaseElectricfieldAction
    {
        void RegisterElectricChangeCallback(Action<string, Vector3> callback);
        void UnregisterElectricChangeCallback(Action<string, Vector3> callback);
        void ChangePosition(Vector3 pos);
    }
}
