/*
 * Lazily created singleton that keeps a list of observers keyed by target and name;
 * PostNotification calls every observer registered under the posted name, passing the given
 * parameter. AddObserver ignores a second registration with the same target and name, and
 * RemoveObserver deletes all matching entries.
 */
using System; 
using System.Collections.Generic;

public class NotificationCenter
{
    private static NotificationCenter instance = null;
    public List<NotificationObserver> Observers = null;
    private NotificationCenter()
    {
        Observers = new List<NotificationObserver>();
    }

    public static NotificationCenter Instance
    {
        get
        {
            if(instance == null)
                instance = new NotificationCenter();
            
            return instance;
        }
    }

    public void PostNotification(string name, object param)
    {
        
        // The loop works by index so callbacks can remove observers. If slot i no longer holds the
        // observer just called, i is decremented so the element that shifted into it is not
        // skipped. Example: the observer at 2 removes itself, observer 3 moves to 2, i drops to 1
        // and then advances to 2.
        for(int i = 0; i < Observers.Count; i++)
        {
            NotificationObserver item = Observers[i];
            if(item.Name == name)
            {
                item.Selector(param);
                if(i >= Observers.Count || Observers[i] != item)
                    i--;
            }
        }
    }

    public void RemoveObserver(object target, string name)
    {
        for(int i = 0; i < Observers.Count;i++)
        {
            // RemoveAt(i--) leaves i on the slot the next element has just shifted into.
            if(Observers[i].Target == target && Observers[i].Name == name)
                Observers.RemoveAt(i--);
        }
    }

    public void AddObserver(object target, Action<object> selector, string name)
    {
        if(ObserverExisted(target, name))
        {
            return;
        }

        Observers.Add(new NotificationObserver(name,target, selector));
    }

    private bool ObserverExisted(object target, string name)
    {
        for(int i = 0; i < Observers.Count; i++)
        {
            // Targets are compared with reference equality, because == on object does not call any
            // overloaded equality.
            if(Observers[i].Target == target  && Observers[i].Name == name)
            {
                return true;
            }
        }
        return false;
    }
}
