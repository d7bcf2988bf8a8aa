// Stand-in for CardsView's CarouselView (PanCardView, not served): holds the items, their
// template and the selected index; the arrow and indicator controls placed inside it are kept as
// its children and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace PanCardView
{
    [ContentProperty(nameof(Children))]
    public class CarouselView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselView));
        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CarouselView), -1, BindingMode.TwoWay);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public DataTemplate ItemTemplate { get; set; }

        public IList<View> Children { get; } = new List<View>();
    }
}

namespace PanCardView.Controls
{
    public class LeftArrowControl : ContentView
    {
        public int ToFadeDuration { get; set; }
    }

    public class RightArrowControl : ContentView
    {
        public int ToFadeDuration { get; set; }
    }

    public class IndicatorsControl : ContentView
    {
        public int ToFadeDuration { get; set; }
    }
}
