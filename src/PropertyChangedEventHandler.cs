/*
 * Event signature and arguments for change notices, carrying the property name and the boxed old
 * and new values.
 */
using System;

public delegate void PropertyChangedEventHandler(Object sender, PropertyChangedEventArgs e);

public class PropertyChangedEventArgs
{
    private string _propertyName;
    private object _oldValue;
    private object _newValue;

    /// <summary>
    /// This constructor leaves both values null, and unboxing null in GetNewValue throws.
    /// </summary>
    public PropertyChangedEventArgs(string propertyName)
    {
        _propertyName = propertyName;
    }
    public PropertyChangedEventArgs(string propertyName, object oldValue, object newValue)
    {
        _propertyName = propertyName;
        _oldValue = oldValue;
        _newValue = newValue;
    }

    public string PropertyName
    {
        get
        {
            return _propertyName;
        }
    }

    public T GetNewValue<T>() where T : struct
    {
        // This is a plain unbox, so T must match the stored value's exact type. An int read as
        // long throws InvalidCastException.
        return (T)_newValue;
    }

    public object OldValue
    {
        get
        {
            return _oldValue;
        }
    }

    public object NewValue
    {
        get
        {
            return _newValue;
        }
    }
}
