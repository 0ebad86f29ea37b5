/*
 * Base for components that mirror one property of a RuntimeData source and render it in the
 * subclass's OnDataChanged. The bound name is Property, or the GameObject's name when Property is
 * empty.
 */
using UnityEngine;
using System.Reflection;

public abstract class DataBinder : MonoBehaviour
{
    [SerializeField]
    protected RuntimeData Source;
    [SerializeField]
    private string Property = default(string);

    private bool instanced = false;

    private void Start()
    {
        Source.PropertyChanged += new PropertyChangedEventHandler(HandleSourcePropertyChanged);
        OnStart();
        // Setting instanced before calling OnEnable lets the first push through after subscription
        // and OnStart. Unity's own earlier OnEnable, which comes before Start, is skipped by the
        // same flag.
        instanced = true;
        OnEnable();
    }

    private void OnDestroy()
    {
        Source.PropertyChanged -= new PropertyChangedEventHandler(HandleSourcePropertyChanged);
    }

    protected virtual void OnStart()
    {
        
    }

    protected virtual void OnEnable()
    {
        if (instanced)
        {
            string bindField = string.IsNullOrEmpty(Property) ? this.name : Property;
            // The name must match a public instance property, read here by reflection. Old and new
            // both carry the current value, so each later enable re-renders whatever the source
            // holds now.
            object bindValue = Source.GetType().GetProperty(bindField).GetValue(Source, null);
            OnDataChanged(this, new PropertyChangedEventArgs(bindField, bindValue, bindValue));
        }
    }

    private void HandleSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // A match on the GameObject's name also triggers even when Property is set to a different
        // name.
        if ((!string.IsNullOrEmpty(Property) && e.PropertyName == Property)
            || e.PropertyName == this.name)
        {
            this.OnDataChanged(sender, e);
        }
    }

    protected abstract void OnDataChanged(object sender, PropertyChangedEventArgs e);
}
