using System;
using System.Collections.Generic;

namespace HostPreview.AppServices
{
    /// <summary>
    /// Holds one service per type; the host registers them and the library gets them.
    /// </summary>
    public static class ServiceLocator
    {
        static readonly Dictionary<Type, object> m_services = new Dictionary<Type, object>();

        public static void Register<T>(T service)
        {
            m_services[typeof(T)] = service;
        }

        public static T Get<T>()
        {
            return (T)m_services[typeof(T)];
        }
    }
}
