using System;
using System.Linq;
using System.Threading.Tasks;
using ImoCorretor.Services;
using ImoCorretor.Services.Interfaces;
using ImoCorretor.ViewModels.Atendimentos;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class TotaisPorAtendimento : ContentPage
  {
      public TotaisPorAtendimento()
      {
          InitializeComponent();
                   
          lblTitulo.Text = string.Concat("Personagens por \natendimento ");
      }

      protected override void OnAppearing()
      {
          base.OnAppearing();
                    
          // Called on every appearance, so returning to the page always resets the period to
          // today; the returned task is not awaited, so OnAppearing returns before the data
          // arrives.
          ObterAtendimentoPessoa(DateTime.Now.Date, DateTime.Now.Date);
      }

      /// <summary>
      /// dtInicio and dtFim are passed through unchanged; OnAppearing passes the same date for both
      /// to cover a single day.
      /// </summary>
      public async Task ObterAtendimentoPessoa(DateTime dtInicio, DateTime dtFim)
      {
          // Totals are cleared first so that an empty result, which skips the block below, does
          // not leave the previous period's totals on screen.
          lblTotalPersonagem.Text = lblTotalMeio.Text = string.Empty;
         
          // A new view model per query, so TotalPersonagem and TotalMeio belong only to this
          // call's result.
          AtendimentoPessoaViewModel atendimentoPessoaViewModel = new AtendimentoPessoaViewModel();
          var retorno = await atendimentoPessoaViewModel.ObterAtendimentoPessoasAsync(dtInicio, dtFim);

          lsvAtendimentoPessoa.ItemsSource = retorno;
          // Clears any selection carried over from the previous list contents.
          lsvAtendimentoPessoa.SelectedItem = null;

          // The totals are read only after the await, since they come from the same view model
          // call that produced the list.
          if (retorno.Count() > 0)
          {
              lblTotalPersonagem.Text = atendimentoPessoaViewModel.TotalPersonagem.ToString();
              lblTotalMeio.Text = atendimentoPessoaViewModel.TotalMeio.ToString();
          }
      }

      private static DataTemplate CriarTemplateMeioContato()
      {
          return new DataTemplate(() =>
          {
              var grid = new Grid();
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
              // The "D" format only applies to integer types, so TotalMeioContato is expected to
              // be integral.
              lblTotalMeioContato.SetBinding(Label.TextProperty, new Binding("TotalMeioContato", stringFormat: "{0:D}"));
              Grid.SetColumn(lblTotalMeioContato, 1);
              Grid.SetRow(lblTotalMeioContato, 0);
              grid.Children.Add(lblTotalMeioContato);

              // Each channel row is a white rounded frame with the channel name left and its bold
              // count right.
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
              // Binds to "Key", which a grouped source item exposes as its category name.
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
