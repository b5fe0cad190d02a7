/*
 * Base view model that raises PropertyChanged with the given property name.
 */
using System.ComponentModel;

namespace LensUtility.Frameworks
{
	public partial class ViewModelBase : INotifyPropertyChanged
	{
		public virtual event PropertyChangedEventHandler PropertyChanged;

		public virtual void RaisePropertyChanged(string name)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}
}
