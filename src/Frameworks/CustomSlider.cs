/*
 * A slider whose Value binding writes back to its source only at chosen moments. Each change made
 * by a click or a key updates the source at once. During a thumb drag the source stays unchanged
 * until the drag ends.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace LensUtility.Frameworks
{
	public class CustomSlider : Slider
	{
		static CustomSlider()
		{
			// Reuses the default value and callbacks from the property's metadata as returned for
			// TextBox. It then makes the binding two-way by default with an Explicit trigger, so
			// the source changes only through the UpdateSource calls below.
			var vm = RangeBase.ValueProperty.GetMetadata(typeof(TextBox));
			RangeBase.ValueProperty.OverrideMetadata(typeof(CustomSlider), new FrameworkPropertyMetadata(
				vm.DefaultValue,
				FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal,
				vm.PropertyChangedCallback,
				vm.CoerceValueCallback,
				true,
				UpdateSourceTrigger.Explicit));
		}

		private bool isDragging;

		protected override void OnThumbDragStarted(DragStartedEventArgs e)
		{
			isDragging = true;
			base.OnThumbDragStarted(e);
		}

		protected override void OnThumbDragCompleted(DragCompletedEventArgs e)
		{
			isDragging = false;
			base.OnThumbDragCompleted(e);

			// The single write-back for a whole drag, made with the value where the thumb was
			// released.
			this.GetBindingExpression(RangeBase.ValueProperty)?.UpdateSource();
		}

		protected override void OnValueChanged(double oldValue, double newValue)
		{
			base.OnValueChanged(oldValue, newValue);

			// Value changes during a drag are skipped here.
			if (isDragging == false)
			{
				this.GetBindingExpression(RangeBase.ValueProperty)?.UpdateSource();
			}
		}
	}
}
