/*
 * Describes one button in a setup screen's button row. It has a fixed caption and command, plus
 * layout values for margin, side, order and cancel role, and each of these raises a change
 * notification only when it actually changes. Callers may pass either an ordinary command or an
 * asynchronous one. The asynchronous one is adapted into a RelayCommand, so the Command property
 * is always a plain ICommand.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Sage.CRE300.MvvmInfrastructure.Commands;
using Sage.CRE300.MvvmInfrastructure.ViewModels;

namespace Sage.CRE300.SetupInfrastructure.Setup.ViewModel
{
    public class SetupButtonViewModel : ViewModelBase
    {
        #region Constructors
        /// <summary>
        /// Creates a new SetupButtonViewModel
        /// </summary>
        /// <param name="name">Will be displayed to the user as the button's content text</param>
        /// <param name="command">The command fired when the button is clicked</param>
        public SetupButtonViewModel(string name, ICommand command)
        {
            // An empty caption is rejected as well as a null one, both with ArgumentNullException.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            this.name = name;
            this.command = command;
        }

        /// <summary>
        /// Creates a new SetupButtonViewModel
        /// </summary>
        /// <param name="name">Will be displayed to the user as the button's content text</param>
        /// <param name="asyncRelayCommand">The asynchronous command fired when the button is clicked</param>
        public SetupButtonViewModel(string name, AsyncRelayCommand asyncRelayCommand)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (asyncRelayCommand == null)
            {
                throw new ArgumentNullException("asyncRelayCommand");
            }

            this.name = name;
            // The wrapper forwards both execution and CanExecute to the async command, so the
            // button's enabled state follows the async command's own rule.
            this.command = new RelayCommand(obj => asyncRelayCommand.ExecuteAsync(obj), obj => asyncRelayCommand.CanExecute(obj));           
        }

        #endregion

        #region Properties

        public string Name 
        { 
            get
            { 
                return this.name;
            }
            // Private and unused after construction, so caption and command are fixed; a different
            // button needs a new view model.
            private set
            {
                if (value != this.name)
                {
                    this.name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        public ICommand Command 
        { 
            get
            {
                return this.command;
            }
            private set
            {
                if (value != this.command)
                {
                    this.command = value;
                    RaisePropertyChanged("Command");
                }
            }
        }

        public Thickness Margin 
        { 
            get
            {
                return this.margin;
            }
            set
            {
                // Thickness is a struct, so this compares its four sides by value, and assigning
                // an equal margin raises nothing.
                if (this.margin != value)
                {
                    this.margin = value;
                    RaisePropertyChanged("Margin");
                }
            }
        }

        /// <summary>
        /// Defaults to Left, the first enum member, when never assigned.
        /// </summary>
        public ButtonPosition Position
        {
            get { return this.position; }

            set
            {
                if (this.position != value)
                {
                    this.position = value;
                    RaisePropertyChanged("Position");
                }
            }
        }

        /// <summary>
        /// Not validated and defaults to 0, so buttons whose Index is never set all share the same
        /// value.
        /// </summary>
        public int Index
        {
            get { return this.index; }

            set
            {
                if (this.index != value)
                {
                    this.index = value;
                    RaisePropertyChanged("Index");
                }
            }
        }

        public bool IsCancel
        {
            get { return this.isCancel; }

            set
            {
                if (this.isCancel != value)
                {
                    this.isCancel = value;
                    RaisePropertyChanged("IsCancel");
                }
            }
        }

        #endregion

        #region Private Members

        private string name;
        private ICommand command;
        /// <summary>
        /// Thickness takes left, top, right, bottom, so the default is a gap of 3 on the right side
        /// only.
        /// </summary>
        private Thickness margin = new Thickness(0, 0, 3, 0);
        private ButtonPosition position;
        private int index;
        private bool isCancel;

        #endregion

        public enum ButtonPosition
        {
            Left,
            Right
        }
    }
}
