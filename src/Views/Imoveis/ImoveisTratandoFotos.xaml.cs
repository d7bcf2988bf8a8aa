/*
 * Lets the user take a photo with the camera or pick one from the gallery through Plugin.Media's
 * CrossMedia singleton, and shows the result in imgFoto. Both handlers pass the returned media
 * file to a stream-based image source, which gets the stream and then disposes the file.
 */
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Imoveis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImoveisTratandoFotos : ContentPage
    {
        public ImoveisTratandoFotos()
        {
            InitializeComponent();
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            // Both conditions must hold; otherwise the user gets an alert and no capture is
            // attempted.
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                await DisplayAlert("Nenhuma Câmera", ":( Nenuma Câmera disponível.", "OK");
                return;
            }

            // SaveToAlbum also stores a copy in the device album, always under the same file name.
            var foto = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions { SaveToAlbum = true,
                Name = "MinhaFoto.jpg" });

            // A null result leaves the image shown before unchanged.
            if (foto == null)
                return;

            imgFoto.Source = ImageSource.FromStream(() =>
            {
               var s = foto.GetStream();
               foto.Dispose();
               return s;
            });
        }

        private async void btnSelecionarImagem_Clicked(object sender, EventArgs e)
        {
            // When picking is unsupported, the handler does nothing and shows no alert, unlike the
            // camera handler.
            if (CrossMedia.Current.IsPickPhotoSupported)
            {
                var imagem = await CrossMedia.Current.PickPhotoAsync();
                   

                   if (imagem != null)
                        imgFoto.Source = ImageSource.FromStream(() =>
                   {
                       var s = imagem.GetStream();
                       imagem.Dispose();
                       return s;
                   });
            }
        }
    }
}
