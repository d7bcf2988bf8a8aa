/*
 * Builds the item template for the property's photo list: each item shows the image at its
 * UrlFoto, cached and downsampled, inside a rounded black frame 200 units high. A single tap hands
 * the bound item to MostraFotosImovel.
 */
using FFImageLoading.Forms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Imoveis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImovelFormularioDados : ContentPage
    {
        static string varUsuarioAutenticado = "";
        static string varSenhaAutenticado = "";

        private DataTemplate CriarTemplateFotos()
        {
            return new DataTemplate(() =>
            {
                // Downsampling to the view's size in device-independent units keeps decoded
                // bitmaps near the frame's size; cached images last seven days.
                var imagem = new CachedImage
                {
                    Aspect = Aspect.Fill,
                    DownsampleToViewSize = true,
                    DownsampleUseDipUnits = true,
                    CacheDuration = TimeSpan.FromDays(7)
                };
                imagem.SetBinding(CachedImage.SourceProperty, new Binding("UrlFoto"));

                var toque = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                toque.Tapped += MostraFotosImovel;
                // Binding to "." passes the whole item, not just its URL, which reaches the Tapped
                // handler as the event's Parameter.
                toque.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                imagem.GestureRecognizers.Add(toque);

                // Clipping to bounds is what trims the stretched image to the 10-unit rounded
                // corners.
                var moldura = new Frame
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Fill,
                    HeightRequest = 200,
                    Padding = new Thickness(0),
                    Margin = new Thickness(3),
                    HasShadow = false,
                    IsClippedToBounds = true,
                    BackgroundColor = Color.Black,
                    CornerRadius = 10,
                    Content = imagem
                };

                var pilha = new StackLayout();
                pilha.Children.Add(moldura);

                return new ContentView { Content = pilha };
            });
        }
    }
}
