// Stand-in for the shared dependency injection library, over Microsoft's service collection.
namespace Braroro.Elvovia.Libs.DependencyInjection
{
    #region Using Directives

    using Microsoft.Extensions.DependencyInjection;

    #endregion

    /// <summary>
    /// A set of registrations that the service host applies to its service collection.
    /// </summary>
    public abstract class DependencyFactoryBase
    {
        public IServiceCollection Services { get; private set; }

        public void Initialize(IServiceCollection services)
        {
            Services = services;
            OnInitialize();
        }

        protected abstract void OnInitialize();

        /// <summary>
        /// Serves TService as one TImpl for the life of the host.
        /// </summary>
        protected void RegisterType<TService, TImpl>()
            where TService : class
            where TImpl : class, TService
        {
            Services.AddSingleton<TService, TImpl>();
        }
    }

    /// <summary>
    /// Gives each factory type one shared instance.
    /// </summary>
    public abstract class DependencyFactoryBase<T> : DependencyFactoryBase
        where T : DependencyFactoryBase<T>, new()
    {
        public static T Instance { get; } = new T();
    }
}
