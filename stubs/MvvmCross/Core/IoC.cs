// Stands in for MvvmCross 7's IoC container (Mvx.IoCProvider, MvxSingleton, MvxIoCProvider with constructor
// injection), its logging interface IMvxLog and the main-thread dispatch it uses to raise events on the UI thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        public static IMvxIoCProvider IoCProvider => MvxSingleton<IMvxIoCProvider>.Instance;
    }
}

namespace MvvmCross.Base
{
    public abstract class MvxSingleton<TInterface> where TInterface : class
    {
        public static TInterface Instance { get; private set; }

        protected MvxSingleton()
        {
            // A second instance silently replaces Instance here, whereas MvvmCross's MvxSingleton
            // throws when an instance already exists.
            Instance = this as TInterface;
        }
    }

    /// <summary>The UI thread: its SynchronizationContext is captured by the platform setup.</summary>
    public static class MvxMainThread
    {
        public static SynchronizationContext Context { get; set; }

        public static bool IsOnMainThread => Context == null || SynchronizationContext.Current == Context;

        public static void Post(Action action)
        {
            if (IsOnMainThread) action();
            else Context.Post(_ => action(), null);
        }

        public static Task RunAsync(Func<Task> action)
        {
            if (IsOnMainThread) return action();
            var tcs = new TaskCompletionSource<bool>();
            Context.Post(async _ =>
            {
                try { await action(); tcs.SetResult(true); }
                catch (Exception e) { tcs.SetException(e); }
            }, null);
            return tcs.Task;
        }
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        object IoCConstruct(Type type);
    }

    public class MvxIoCProvider : MvxSingleton<IMvxIoCProvider>, IMvxIoCProvider
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();
        private readonly object _lock = new object();

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
        {
            lock (_lock) _factories[typeof(TInterface)] = () => theObject;
        }

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
        {
            var lazy = new Lazy<TInterface>(theConstructor);
            lock (_lock) _factories[typeof(TInterface)] = () => lazy.Value;
        }

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            lock (_lock) _factories[typeof(TFrom)] = () => IoCConstruct(typeof(TTo));
        }

        public bool CanResolve(Type type)
        {
            lock (_lock) return _factories.ContainsKey(type);
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            Func<object> factory;
            lock (_lock) _factories.TryGetValue(type, out factory);
            if (factory != null) return factory();
            if (type.IsInterface || type.IsAbstract)
                throw new InvalidOperationException($"Failed to resolve type {type.FullName}");
            return IoCConstruct(type);
        }

        /// <summary>Builds the type through its public constructor with the most parameters that can all be resolved.</summary>
        public object IoCConstruct(Type type)
        {
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                if (parameters.All(p => CanResolve(p.ParameterType) || p.HasDefaultValue))
                    return ctor.Invoke(parameters.Select(p => CanResolve(p.ParameterType) ? Resolve(p.ParameterType) : p.DefaultValue).ToArray());
            }
            throw new InvalidOperationException($"No constructor of {type.FullName} can be satisfied by the IoC container");
        }
    }
}

namespace MvvmCross.Logging
{
    public enum MvxLogLevel { Trace, Debug, Info, Warn, Error, Fatal }

    public interface IMvxLog
    {
        bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }

    public static class MvxLogExtensions
    {
        public static void Trace(this IMvxLog log, string message, params object[] args) => log.Log(MvxLogLevel.Trace, () => message, null, args);
        public static void Warn(this IMvxLog log, string message, params object[] args) => log.Log(MvxLogLevel.Warn, () => message, null, args);
        public static void Error(this IMvxLog log, Exception exception, string message, params object[] args) => log.Log(MvxLogLevel.Error, () => message, exception, args);
    }
}
