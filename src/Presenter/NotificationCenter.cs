using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.SolviTo.FTACore;

namespace TorvaZa.SolviTo.FTAManager.Presenter
{
    #region EventData Objects
    public sealed class RefreshData
    {
        public RefreshData(RefreshList refreshItems, BindingCollection bindingItems, TransportFile transport)
        {
            RefreshItems = refreshItems;
            // Reads DefaultEnumerator at once, so bindingItems must not be null.
            BindingItems = bindingItems.DefaultEnumerator;
            Transport = transport;
        }

        public IEnumerable<RefreshInfo> RefreshItems;
        public IEnumerable<BindingInfo> BindingItems;
        public TransportFile Transport;
    }
        
    #endregion

    /// <summary>
    /// This class provides for a loosely coupled notation system to inform itegral
    /// blocks of Edge Studio of important occurances.
    /// </summary>
    internal static class NotificationCenter
    {
        #region public Interface
        /// <summary>
        /// Adds an observer method which will be invoked when the given notification is posted.
        /// </summary>
        /// <param name="observer">The method to be invoked when the notification is posted.</param>
        /// <param name="notificationName">The name of the notification to observe.</param>
        public static void AddObserver(Action<object, NotificationEventArgs> observer, string notificationName)
        {
            lock (notificationDictionary)
            {
                if (!notificationDictionary.ContainsKey(notificationName))
                {
                    notificationDictionary.Add(notificationName, observer);
                }
                else
                {
                    // Observers of one name are combined into one multicast delegate. Adding the
                    // same method twice makes it run twice per post.
                    notificationDictionary[notificationName] += observer;
                }
            }
        }

        /// <summary>
        /// Removes an observer from the notification registry.
        /// </summary>
        /// <param name="target">The object attempting to remove an observer method.</param>
        /// <param name="notificationName">The notification name to unsubscribe from.</param>
        public static void RemoveObserver(object target, string notificationName)
        {
            lock (notificationDictionary)
            {
                if (notificationDictionary.ContainsKey(notificationName))
                {
                    List<Action<object, NotificationEventArgs>> removeList = new List<Action<object, NotificationEventArgs>>();

                    //First we make a list of all the observer methods that exist for the incoming destination object but don't remove anything yet.
                    //We can't remove them while iterating over the delegate
                    foreach (Action<object, NotificationEventArgs> handler in notificationDictionary[notificationName].GetInvocationList())
                    {
                        // Matching is by delegate Target, so every method of that object on this
                        // name is removed. Static methods have a null Target.
                        if (target == handler.Target)
                        {
                            removeList.Add(handler);
                        }
                    }

                    //Then actually do the removals
                    foreach (Action<object, NotificationEventArgs> handler in removeList)
                    {
                        notificationDictionary[notificationName] -= handler;
                    }

                    //Finally if we've completely removed all observer methods, then remove the entry in the dictionary as well...
                    if (notificationDictionary[notificationName] == null)
                    {
                        notificationDictionary.Remove(notificationName);
                    }
                }
            }
        }

        /// <summary>
        /// Removes an object from all sucscribed notifications.
        /// </summary>
        public static void RemoveObserver(object target)
        {
            // Monitor locks are reentrant, so the nested RemoveObserver taking the same lock on
            // this thread does not block.
            lock (notificationDictionary)
            {
                //In order to iterateover and remove from the already iterated over dictionary we needto make
                //a copy of the dictionary keys as a list and ierate over that instead. (the keys will be the same)
                foreach(string notificationName in new List<string>(notificationDictionary.Keys))
                    //Thankfully RemoveObserver handles the removal of notification names,
                    //if there are no more methods subscribed to them.
                    RemoveObserver(target, notificationName);
            }
        }

        /// <summary>
        /// Invokes all methods subscribed to the incoming notificationName.
        /// </summary>
        /// <param name="sender">The object which is invoking the notification.</param>
        /// <param name="notificationName">The name of the notification being posted.</param>
        /// <param name="args">Additional data to associate with the notification.</param>
        public static void PostNotification(object sender, string notificationName, NotificationEventArgs args)
        {
            // The observers are read under the lock that guards their changes, and run outside it.
            Action<object, NotificationEventArgs> observers;
            lock (notificationDictionary)
            {
                notificationDictionary.TryGetValue(notificationName, out observers);
            }
            if (null != observers)
            {
                // Observers run synchronously on the posting thread in subscription order. An
                // exception in one stops the rest and reaches the poster.
                observers.Invoke(sender, args);
            }
            else
            {
                // sender must be non-null here, since its ToString is called.
                Tracer.TraceVerbose("{0} sent unobserved notification \"{1}\"", sender.ToString(), notificationName);
            }
        }

        /// <summary>
        /// Calls PostNotification(object sender, string notificationName, NotificationEventArgs args) with a default NotificationEventArgs object.
        /// </summary>
        public static void PostNotification(object sender, string notificationName)
        {
            PostNotification(sender, notificationName, new NotificationEventArgs());
        }
        #endregion

        #region private
        /// <summary>
        /// Static and shared by the whole application. Observers stay referenced until removed.
        /// </summary>
        private static Dictionary<string, Action<object, NotificationEventArgs>> notificationDictionary =
            new Dictionary<string, Action<object, NotificationEventArgs>>();

        #endregion
    }

    /// <summary>
    /// Additional data for posted notifications.
    /// </summary>
    internal class NotificationEventArgs : EventArgs
    {
        public NotificationEventArgs()
        {
        }

        /// <summary>
        /// Returns null for a missing key and before anything is set, so a stored null looks the
        /// same as a missing key.
        /// </summary>
        public object this[string key]
        {
            get
            {
                if (userData == null) return null;
                if (userData.ContainsKey(key)) return userData[key];
                return null;
            }
            set
            {
                if (userData == null) userData = new Dictionary<string, object>();
                userData[key] = value;
            }
        }

        private Dictionary<string, object> userData;
    }
}
