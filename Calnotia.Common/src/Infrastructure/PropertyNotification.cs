using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Calnotia.Common.Infrastructure
{
    /// <summary>
    /// Base class of the view models: raises PropertyChanged by name or from a property
    /// expression such as () => Title.
    /// </summary>
    public class PropertyNotification : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
