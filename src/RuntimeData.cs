/*
 * Base for observable data components whose subclasses raise PropertyChanged through these
 * helpers. The names passed must equal public property names, because DataBinder reads values by
 * reflection.
 */
using UnityEngine;

public abstract class RuntimeData : MonoBehaviour, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// With only a new value, OldValue and NewValue both carry it. Nothing is raised when no
    /// handler is subscribed.
    /// </summary>
    protected void OnPropertyChanged(string propertyName, object newValue)
    {
        if (this.PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName, newValue, newValue));
        }
    }

    protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
    {
        if (this.PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName, oldValue, newValue));
        }
    }
}
