/*
 * Checks the photo viewer ImovelFotos and the capture page ImoveisTratandoFotos on a fresh app.
 * Plugin.Media.CrossMedia.PictureFile decides what taking or choosing a picture yields, and null
 * acts as a cancelled pick.
 */
using System.Collections.ObjectModel;
using System.IO;
using ImoCorretor.Classes;
using ImoCorretor.Views.Imoveis;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    [Collection("app")]
    public class FotosTests
    {
        readonly Ambiente ambiente;

        public FotosTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            ambiente.NovoApp(("UsuarioLogadoSetoresAcesso", "TODOS"), ("FotosLaudosDiretorioURL", "http://fotos/"));
        }

        [Fact]
        public void OVisorMostraAsFotosNaOrdemComONumeroEAReferencia()
        {
            // The photos are given out of order; the viewer must list them by PosicaoFoto and
            // title itself with the count and the CodigoImovel.
            var fotos = new ObservableCollection<ImovelFoto>
            {
                new ImovelFoto { CodigoImovel = "AP123", UrlFoto = "http://fotos/b.jpg", PosicaoFoto = 2 },
                new ImovelFoto { CodigoImovel = "AP123", UrlFoto = "http://fotos/a.jpg", PosicaoFoto = 1 }
            };
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = new ImovelFotos(fotos));
            string tela = ambiente.EsperarTela(5, "=== 2 fotos - Ref.: AP123 ===");
            Assert.Contains("[0] [imagem http://fotos/a.jpg]\n  [1] [imagem http://fotos/b.jpg]", tela);
        }

        [Fact]
        public void AFotoTiradaOuEscolhidaApareceENenhumaECancelar()
        {
            // Three known bytes let the test prove that the shown image is read from the picked
            // file.
            string arquivo = Path.GetTempFileName();
            File.WriteAllBytes(arquivo, new byte[] { 1, 2, 3 });
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = new ImoveisTratandoFotos());
            // With no file, taking a photo must not add an image.
            Plugin.Media.CrossMedia.PictureFile = null;
            ambiente.Tela.Tocar("Tirar Foto");
            ambiente.Plataforma.AguardarQuieto();
            Assert.DoesNotContain("imgFoto", ambiente.Tela.Desenhar());

            Plugin.Media.CrossMedia.PictureFile = arquivo;
            ambiente.Tela.Tocar("btnSelecionarImagem");
            ambiente.EsperarTela(5, "imgFoto: [imagem StreamImageSource]");
            // Reaches the Image as the first child of the page's StackLayout content, to read its
            // stream.
            var fonte = ambiente.Plataforma.Executar(() => (StreamImageSource)((Image)((StackLayout)((ContentPage)Application.Current.MainPage).Content).Children[0]).Source);
            using (var lida = fonte.Stream(default).Result)
                Assert.Equal(3, lida.Length);
            // Cleared so that later tests do not pick up this file.
            Plugin.Media.CrossMedia.PictureFile = null;
        }
    }
}
