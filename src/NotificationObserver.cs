/*
 * Holds one registration: the notification name, the target used for duplicate checks and removal,
 * and the callback invoked with the posted parameter.
 */
using System;

public class NotificationObserver 
{
    public string Name;

    public object Target;

    public Action<object> Selector;

    public NotificationObserver(string name, object target, Action<object> selector)
    {
        Name = name;
        Target = target;
        Selector = selector;
    }

    private void performSelector(object obj)
    {
        Selector(obj);
    }
}
