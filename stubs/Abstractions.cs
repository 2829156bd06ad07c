// Stand-in for the shared abstractions library: the clock, the console logger, the REST client
// contract, configuration binding, the timer options and the timed hosted service.
namespace Braroro.Elvovia.TC.Omnia.Libs.Abstractions
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Source of the current local time.
    /// </summary>
    public static class Clock
    {
        public static DateTime Now => DateTime.Now;
    }
}

namespace Braroro.Elvovia.TC.Omnia.Libs.Abstractions.Logging
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Writes one line per message to the console, with its time and level.
    /// </summary>
    public static class Logger
    {
        public static void Info(object message) => Write("INFO", message);

        public static void Warn(object message) => Write("WARN", message);

        public static void Error(object message) => Write("ERROR", message);

        private static void Write(string level, object message)
        {
            Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}");
        }
    }
}

namespace Braroro.Elvovia.TC.Omnia.Libs.Abstractions.Rest
{
    #region Using Directives

    using System;
    using Libs.Rest.Microsoft.Config;

    #endregion

    /// <summary>
    /// Reads text from endpoints relative to the base address it was switched to.
    /// </summary>
    public interface IRestClient
    {
        Uri BaseAddress { get; }

        void Switch(RestClientConfiguration config);

        bool TryReadAsString(string endpoint, out string data, out Exception error);
    }
}

namespace Braroro.Elvovia.TC.Omnia.Libs.Abstractions.Util
{
    /// <summary>
    /// Timer settings, bound from configuration.
    /// </summary>
    public class TimerOptions
    {
        /// <summary>
        /// Milliseconds between two ticks.
        /// </summary>
        public int Interval { get; set; }

        public int GetInterval() => Interval;
    }
}

namespace Braroro.Elvovia.TC.Omnia.Libs.Abstractions.Config
{
    #region Using Directives

    using System;
    using System.Reflection;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Elvovia.Libs.DependencyInjection;

    #endregion

    /// <summary>
    /// Names the configuration section that a settings class is bound from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigSectionAttribute : Attribute
    {
        public ConfigSectionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public static class ConfigRegistration
    {
        /// <summary>
        /// Serves TService as one TImpl bound from the section that TImpl's ConfigSection names.
        /// </summary>
        public static void RegisterConfig<TService, TImpl>(this DependencyFactoryBase factory)
            where TService : class
            where TImpl : TService
        {
            string section = typeof(TImpl).GetCustomAttribute<ConfigSectionAttribute>().Name;
            factory.Services.AddSingleton<TService>(provider =>
                provider.GetRequiredService<IConfiguration>().GetSection(section).Get<TImpl>());
        }
    }
}

namespace Braroro.Elvovia.TC.Omnia.Libs.Abstractions.ServiceHosting
{
    #region Using Directives

    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Elvovia.Libs.DependencyInjection;
    using Util;

    #endregion

    /// <summary>
    /// A hosted background service whose work runs in timer callbacks.
    /// </summary>
    public abstract class HostedServiceBase : BackgroundService
    {
        private Timer timer;

        /// <summary>
        /// Calls OnTimerElapsed at once, then every GetInterval() milliseconds until the host stops.
        /// </summary>
        protected void StartTimer(TimerOptions options)
        {
            timer = new Timer(OnTimerElapsed, null, 0, options.GetInterval());
        }

        protected abstract void OnTimerElapsed(object state);

        public override Task StopAsync(CancellationToken cancellationToken)
        {
            timer?.Dispose();
            return base.StopAsync(cancellationToken);
        }
    }

    public static class ServiceRegistration
    {
        public static void RegisterService<T>(this DependencyFactoryBase factory)
            where T : HostedServiceBase
        {
            factory.Services.AddHostedService<T>();
        }
    }
}
