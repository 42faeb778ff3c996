// Stand-in for Cinch.SimpleCommand<T1, T2> (Cinch MVVM library).
using System;
using System.Windows.Input;

namespace Cinch
{
    /// <summary>
    /// ICommand over two delegates: CanExecute gets the parameter as T1, Execute as T2. Without a
    /// CanExecute delegate the command is always enabled.
    /// </summary>
    public class SimpleCommand<T1, T2> : ICommand
    {
        private readonly Func<T1, bool> canExecuteMethod;
        private readonly Action<T2> executeMethod;

        public SimpleCommand(Func<T1, bool> canExecuteMethod, Action<T2> executeMethod)
        {
            this.canExecuteMethod = canExecuteMethod;
            this.executeMethod = executeMethod;
        }

        public bool CanExecute(object parameter)
        {
            return canExecuteMethod == null || canExecuteMethod((T1)parameter);
        }

        public void Execute(object parameter)
        {
            executeMethod((T2)parameter);
        }

        /// <summary>
        /// WPF asks again whenever its CommandManager suggests a requery (input, focus changes).
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
