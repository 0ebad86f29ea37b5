/*
 * Declares a global-namespace interface whose PropertyChanged event uses the System.ComponentModel
 * handler delegate.
 */
using System.ComponentModel;


public interface INotifyPropertyChanged
{
    event PropertyChangedEventHandler PropertyChanged;
}
