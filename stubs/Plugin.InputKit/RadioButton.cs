// Stand-in for InputKit's radio buttons (Plugin.InputKit, not served): a RadioButton with text,
// value and a checked state, and a RadioButtonGroupView (a StackLayout) that keeps one of its
// buttons checked and answers the Value of that one as SelectedItem.
using System;
using System.Linq;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    /// <summary>
    /// Sets no Content, so this stub draws nothing: Text, TextColor and TextFontSize are only
    /// stored, whereas the InputKit control shows its text on screen.
    /// </summary>
    public class RadioButton : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((RadioButton)b).CheckChanged?.Invoke(b, EventArgs.Empty));
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(RadioButton));
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(RadioButton), Color.Default);
        public static readonly BindableProperty TextFontSizeProperty =
            BindableProperty.Create(nameof(TextFontSize), typeof(double), typeof(RadioButton), 14.0);

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        [TypeConverter(typeof(FontSizeConverter))]
        public double TextFontSize
        {
            get => (double)GetValue(TextFontSizeProperty);
            set => SetValue(TextFontSizeProperty, value);
        }

        public object Value { get; set; }

        public event EventHandler CheckChanged;

        /// <summary>What a tap on the button does: checks it.</summary>
        public void Click()
        {
            IsChecked = true;
        }
    }

    public class RadioButtonGroupView : StackLayout
    {
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(RadioButtonGroupView), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((RadioButtonGroupView)b).OnSelectedItemChanged(n));

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public int SelectedIndex
        {
            get => Buttons().FindIndex(r => r.IsChecked);
            set { var buttons = Buttons(); if (value >= 0 && value < buttons.Count) buttons[value].IsChecked = true; }
        }

        public event EventHandler SelectedItemChanged;

        private System.Collections.Generic.List<RadioButton> Buttons() => Children.OfType<RadioButton>().ToList();

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (child is RadioButton radio)
            {
                radio.CheckChanged += OnCheckChanged;
                if (radio.IsChecked)
                    OnCheckChanged(radio, EventArgs.Empty);
                else if (SelectedItem != null && Equals(radio.Value, SelectedItem))
                    radio.IsChecked = true;
            }
        }

        protected override void OnChildRemoved(Element child, int oldLogicalIndex)
        {
            base.OnChildRemoved(child, oldLogicalIndex);
            if (child is RadioButton radio)
                radio.CheckChanged -= OnCheckChanged;
        }

        private void OnCheckChanged(object sender, EventArgs e)
        {
            var checkedButton = (RadioButton)sender;
            if (!checkedButton.IsChecked)
                return;
            foreach (var other in Buttons().Where(r => r != checkedButton))
                other.IsChecked = false;
            SelectedItem = checkedButton.Value;
        }

        // Whether a tap or the code (a binding) changed it: check the button of that value and tell.
        private void OnSelectedItemChanged(object value)
        {
            var match = Buttons().FirstOrDefault(r => Equals(r.Value, value));
            if (match != null)
                match.IsChecked = true;
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
