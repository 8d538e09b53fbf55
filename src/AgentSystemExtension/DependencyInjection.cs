using System.Reflection;
using Autofac;
using ASETool;
using ASEVLabElectricFieldEngine;

namespace AgentSystemExtension
{
    /// <summary>
    /// The container that joins the [Register] actions of ASEVLabElectricFieldEngine to the agent
    /// components, each registered as the interfaces it implements
    /// </summary>
    public static class DependencyInjection
    {
        static IContainer container;

        /// <summary>
        /// Built once, on first use
        /// </summary>
        public static IContainer Container
        {
            get
            {
                if (container == null)
                {
                    var builder = new ContainerBuilder();
                    var actions = typeof(IElectricFieldEngineAction).Assembly;
                    builder.RegisterAssemblyTypes(actions)
                        .Where(t => t.GetCustomAttribute<RegisterAttribute>()?.Singleton == true)
                        .AsImplementedInterfaces()
                        .SingleInstance();
                    builder.RegisterAssemblyTypes(actions)
                        .Where(t => t.GetCustomAttribute<RegisterAttribute>()?.Singleton == false)
                        .AsImplementedInterfaces()
                        .InstancePerDependency();
                    container = builder.Build();
                }
                return container;
            }
        }
    }
}
