// Stand-in for Cinch.ViewModelBase and Cinch.ObservableHelper (Cinch MVVM library).
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Cinch
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged for the bound views.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            NotifyPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void NotifyPropertyChanged(PropertyChangedEventArgs args)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, args);
        }
    }

    public static class ObservableHelper
    {
        /// <summary>
        /// Change arguments named after the property the lambda reads: x => x.Customers gives
        /// "Customers" (a value-type property arrives boxed, inside a Convert node).
        /// </summary>
        public static PropertyChangedEventArgs CreateArgs<T>(Expression<Func<T, object>> propertyExpression)
        {
            Expression body = propertyExpression.Body;
            UnaryExpression convert = body as UnaryExpression;
            if (convert != null)
                body = convert.Operand;
            return new PropertyChangedEventArgs(((MemberExpression)body).Member.Name);
        }
    }
}
