/*
 * Builds two Xamarin.Forms data templates for the page: an item row that shows a contact-method
 * name on the left and its total in bold on the right inside a white rounded frame, and a group
 * header that shows the group key in bold cyan. Each template's factory lambda builds fresh views
 * whenever a cell is created, and its bindings resolve against that cell's binding context
 * (MeioContato, TotalMeioContato, Key).
 */
using Xamarin.Forms;

namespace ImoCorretor.Views.Atendimentos
{
  public partial class TotaisPorAtendimento : PaginaAtendimentos
  {
      private static DataTemplate CriarTemplateMeioContato()
      {
          // The factory runs once per created cell, so every item gets its own grid and labels; a
          // single view instance cannot be shared because a view can have only one parent.
          return new DataTemplate(() =>
          {
              var grid = new Grid();
              // The star column takes whatever width the total leaves, while the auto column sizes
              // to the total's text, keeping the number right-aligned against the end margin.
              grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
              grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
              grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

              var lblMeioContato = new Label
              {
                  CharacterSpacing = 0,
                  Margin = new Thickness(10, 5, 0, 5),
                  BackgroundColor = Color.Transparent,
                  VerticalOptions = LayoutOptions.Center,
                  HorizontalOptions = LayoutOptions.Start,
                  Padding = new Thickness(0),
                  TextColor = Color.Black,
                  FontSize = 11
              };
              lblMeioContato.SetBinding(Label.TextProperty, new Binding("MeioContato"));
              Grid.SetColumn(lblMeioContato, 0);
              Grid.SetRow(lblMeioContato, 0);
              grid.Children.Add(lblMeioContato);

              var lblTotalMeioContato = new Label
              {
                  CharacterSpacing = 0,
                  Margin = new Thickness(0, 5, 10, 5),
                  BackgroundColor = Color.Transparent,
                  VerticalOptions = LayoutOptions.Center,
                  HorizontalOptions = LayoutOptions.End,
                  Padding = new Thickness(0),
                  TextColor = Color.Black,
                  FontSize = 11,
                  FontAttributes = FontAttributes.Bold
              };
              // The "D" specifier formats integral values as plain digits, so a total of 1234
              // shows as "1234" with no group separators.
              lblTotalMeioContato.SetBinding(Label.TextProperty, new Binding("TotalMeioContato", stringFormat: "{0:D}"));
              Grid.SetColumn(lblTotalMeioContato, 1);
              Grid.SetRow(lblTotalMeioContato, 0);
              grid.Children.Add(lblTotalMeioContato);

              // Zero padding lets the grid fill the frame. Because clipping is off, the rounded
              // corners shape only the white background, not the children.
              return new Frame
              {
                  Margin = new Thickness(0),
                  Padding = new Thickness(0),
                  CornerRadius = 10,
                  HasShadow = false,
                  IsClippedToBounds = false,
                  VerticalOptions = LayoutOptions.FillAndExpand,
                  BackgroundColor = Color.White,
                  Content = grid
              };
          });
      }

      private static DataTemplate CriarTemplateGrupo()
      {
          return new DataTemplate(() =>
          {
              var lblGrupo = new Label
              {
                  BackgroundColor = Color.Transparent,
                  TextColor = Color.FromHex("#00BCD4"),
                  FontSize = 12,
                  Margin = new Thickness(3),
                  HorizontalOptions = LayoutOptions.FillAndExpand,
                  Padding = new Thickness(0),
                  CharacterSpacing = 0,
                  FontAttributes = FontAttributes.Bold
              };
              // Groups must expose a Key property, as an IGrouping does, and the header shows that
              // key's text.
              lblGrupo.SetBinding(Label.TextProperty, new Binding("Key"));

              var stack = new StackLayout
              {
                  Orientation = StackOrientation.Horizontal
              };
              stack.Children.Add(lblGrupo);

              return stack;
          });
      }
  }
}
