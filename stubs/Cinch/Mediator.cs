// Stand-in for Cinch.Mediator and Cinch.MediatorMessageSinkAttribute (Cinch MVVM library).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Cinch
{
    /// <summary>
    /// Marks a one-parameter instance method (private ones too) as the receiver of the messages sent
    /// under MessageKey to an object given to Mediator.Register.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MediatorMessageSinkAttribute : Attribute
    {
        public MediatorMessageSinkAttribute(string messageKey)
        {
            MessageKey = messageKey;
        }

        public string MessageKey { get; private set; }
    }

    /// <summary>
    /// Message broker between view models. Registered objects are held weakly, so a closed pane can
    /// be collected; its sinks then stop receiving.
    /// </summary>
    public sealed class Mediator
    {
        private static readonly Mediator instance = new Mediator();
        private readonly Dictionary<string, List<KeyValuePair<WeakReference, MethodInfo>>> sinks =
            new Dictionary<string, List<KeyValuePair<WeakReference, MethodInfo>>>();

        public static Mediator Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Adds every [MediatorMessageSink] method of the object's class and its base classes.
        /// Registering the same object again adds nothing.
        /// </summary>
        public void Register(object colleague)
        {
            for (Type type = colleague.GetType(); type != null; type = type.BaseType)
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    foreach (MediatorMessageSinkAttribute sink in method.GetCustomAttributes(typeof(MediatorMessageSinkAttribute), false))
                    {
                        lock (sinks)
                        {
                            List<KeyValuePair<WeakReference, MethodInfo>> list;
                            if (!sinks.TryGetValue(sink.MessageKey, out list))
                                sinks[sink.MessageKey] = list = new List<KeyValuePair<WeakReference, MethodInfo>>();
                            if (!list.Any(s => s.Value == method && ReferenceEquals(s.Key.Target, colleague)))
                                list.Add(new KeyValuePair<WeakReference, MethodInfo>(new WeakReference(colleague), method));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calls the live sinks of the key in registration order, on the calling thread. A sink's
        /// exception reaches the caller unwrapped and the sinks after it are not called.
        /// </summary>
        public void NotifyColleagues<T>(string key, T message)
        {
            foreach (var sink in LiveSinks(key))
            {
                try
                {
                    sink.Value.Invoke(sink.Key, new object[] { message });
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        /// <summary>
        /// Calls every live sink of the key as a task: returns at once, and a failing sink neither
        /// stops the sinks after it nor ends the process; it only faults the returned task.
        /// </summary>
        public Task NotifyColleaguesAsync<T>(string key, T message)
        {
            return Task.Run(() =>
            {
                var failures = new List<Exception>();
                foreach (var sink in LiveSinks(key))
                {
                    try
                    {
                        sink.Value.Invoke(sink.Key, new object[] { message });
                    }
                    catch (TargetInvocationException e)
                    {
                        failures.Add(e.InnerException);
                    }
                }
                if (failures.Count > 0)
                    throw new AggregateException(failures);
            });
        }

        private List<KeyValuePair<object, MethodInfo>> LiveSinks(string key)
        {
            lock (sinks)
            {
                List<KeyValuePair<WeakReference, MethodInfo>> list;
                if (!sinks.TryGetValue(key, out list))
                    return new List<KeyValuePair<object, MethodInfo>>();
                list.RemoveAll(s => !s.Key.IsAlive);
                return list.Select(s => new KeyValuePair<object, MethodInfo>(s.Key.Target, s.Value))
                    .Where(s => s.Key != null).ToList();
            }
        }
    }
}
