/*
 * Builds the template for each property photo: the bound item's UrlFoto is shown inside a rounded,
 * 200-unit-high frame, and one tap calls MostraFotosImovel with that item.
 */
namespace ImoCorretor.Views.Imoveis
{
    using FFImageLoading.Forms;
    using System;
    using Xamarin.Forms;

    public partial class ImovelDetalhes : ContentPage
    { 
        private DataTemplate CriaTemplateFoto()
        {
            // The factory runs once per item, so each photo gets its own image, gesture and frame.
            return new DataTemplate(() =>
            {
                // Decoding at the view's size in DIP units keeps memory low, and cached photos
                // stay reusable for 7 days.
                var imagem = new CachedImage
                {
                    Aspect = Aspect.Fill,
                    DownsampleToViewSize = true,
                    DownsampleUseDipUnits = true,
                    CacheDuration = TimeSpan.FromDays(7)
                };
                imagem.SetBinding(CachedImage.SourceProperty, "UrlFoto");

                var toque = new TapGestureRecognizer();
                toque.Tapped += MostraFotosImovel;
                // "." binds the parameter to the item itself, which reaches the Tapped handler as
                // the event argument's Parameter.
                toque.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                toque.NumberOfTapsRequired = 1;
                imagem.GestureRecognizers.Add(toque);

                // IsClippedToBounds cuts the stretched image to the 10-unit corners, and the black
                // background fills any area the image leaves empty.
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
