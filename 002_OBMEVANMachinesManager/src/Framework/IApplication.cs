using System;

namespace OBMEVAN.Framework
{
    /// <summary>
    /// The calling program as this library sees it: a register of shared services by type.
    /// BaseServer finds the device server here, or registers one.
    /// </summary>
    public interface IApplication
    {
        /// <summary>The service registered for the type, or null.</summary>
        object GetService(Type serviceType);

        void AddService(Type serviceType, object service);
    }
}
