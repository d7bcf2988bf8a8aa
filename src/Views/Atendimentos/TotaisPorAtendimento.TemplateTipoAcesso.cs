/*
 * Builds two Xamarin.Forms data templates in code for a grouped list of totals: one renders an
 * item as an access type with its total, the other renders a group header with its key. Each
 * factory lambda runs once per displayed element and creates fresh views. Labels pick up values
 * through name-based bindings against the element's BindingContext.
 */
using Xamarin.Forms;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class TotaisPorAtendimento : PaginaAtendimentos
    {
        /// <summary>
        /// Each item is a two-column grid inside a white rounded Frame: the access type sits at the
        /// left and its total, in bold, at the right.
        /// </summary>
        private static DataTemplate CreateTotalTipoAcessoTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid();
                // The Star column takes all width the Auto column leaves, so the total stays
                // pinned to the right edge and sized to its own text.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var tipoAcessoLabel = new Label
                {
                    CharacterSpacing = 0d,
                    Margin = new Thickness(10d, 5d, 0d, 5d),
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Start,
                    Padding = new Thickness(0d),
                    TextColor = Color.Black,
                    FontSize = 11d
                };
                Grid.SetColumn(tipoAcessoLabel, 0);
                Grid.SetRow(tipoAcessoLabel, 0);
                tipoAcessoLabel.SetBinding(Label.TextProperty, "TipoAcesso");
                grid.Children.Add(tipoAcessoLabel);

                var totalTipoAcessoLabel = new Label
                {
                    CharacterSpacing = 0d,
                    Margin = new Thickness(0d, 5d, 10d, 5d),
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                    Padding = new Thickness(0d),
                    TextColor = Color.Black,
                    FontSize = 11d,
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetColumn(totalTipoAcessoLabel, 1);
                Grid.SetRow(totalTipoAcessoLabel, 0);
                // Format "D" only applies to integral values, so TotalTipoAcesso must be an
                // integer type; 1234 is shown as "1234", without group separators.
                totalTipoAcessoLabel.SetBinding(Label.TextProperty, "TotalTipoAcesso", stringFormat: "{0:D}");
                grid.Children.Add(totalTipoAcessoLabel);

                // Zero padding leaves the labels' 10-unit side margins as the only inset from the
                // frame's rounded edge.
                return new Frame
                {
                    Margin = new Thickness(0d),
                    Padding = new Thickness(0d),
                    CornerRadius = 10f,
                    HasShadow = false,
                    IsClippedToBounds = false,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    Content = grid
                };
            });
        }

        /// <summary>
        /// Renders a group header; the horizontal StackLayout holds only the key label.
        /// </summary>
        private static DataTemplate CreateGrupoTemplate()
        {
            return new DataTemplate(() =>
            {
                var keyLabel = new Label
                {
                    BackgroundColor = Color.Transparent,
                    TextColor = Color.FromRgb(0, 188, 212),
                    FontSize = 12d,
                    Margin = new Thickness(3d),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0d),
                    CharacterSpacing = 0d,
                    FontAttributes = FontAttributes.Bold
                };
                // Binds to the group object's Key, as exposed by grouping types such as IGrouping,
                // not to a property of an item.
                keyLabel.SetBinding(Label.TextProperty, "Key");

                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                layout.Children.Add(keyLabel);
                return layout;
            });
        }
    }
}
