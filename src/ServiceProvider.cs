/*
 * Keeps one shared map from a type to a service object: callers register an instance and later
 * fetch it by the same type.
 */
namespace RetailHero.POS.Core.Shared.Services
{
    using System;
    using System.Collections.Generic;

    public class ServiceProvider
    {
        public static readonly ServiceProvider Instance = new ServiceProvider();

        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public bool IsRegistered(Type type)
        {
            return services.ContainsKey(type);
        }

        public void RegisterService(Type type, object service)
        {
            // Assigning through the indexer replaces an earlier registration instead of throwing.
            services[type] = service;
        }

        public object GetService(Type type)
        {
            // An unregistered type throws KeyNotFoundException, so IsRegistered can be checked
            // first.
            return services[type];
        }
    }
}
