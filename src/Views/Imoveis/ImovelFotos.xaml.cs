/*
 * Displays a property's photos in a carousel ordered by position, titled with the photo count and
 * reference code, after reading connection and access settings from the application's persisted
 * properties.
 */
using ImoCorretor.Classes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Imoveis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImovelFotos : ContentPage
    {
        public Imovel imovel;
        private ObservableCollection<ImovelFoto> itenslistagemfotos;
        public ObservableCollection<ImovelFoto> ItensListagemFotos
        {
            get => itenslistagemfotos;
            set
            {
                itenslistagemfotos = value;
                OnPropertyChanged(nameof(ItensListagemFotos));
            }
        }
        public string Host = "", User = "", Pass = "", Database = "", UsuarioLogadoSetoresAcesso="", FotosLaudosDiretorioURL="";
        public string CorretorSelecionadoNoFiltro = "TODOS";
        public ImovelFotos(ObservableCollection<ImovelFoto> VarItensListagemFotos)
        {
            InitializeComponent();
            // Sets the backing field directly, so no property-change notification is raised here.
            itenslistagemfotos = VarItensListagemFotos;
            // Without the ServerMysql key, every setting stays empty and neither the carousel nor
            // the title is set.
            if (Application.Current.Properties.ContainsKey("ServerMysql"))
            {
                Host = Application.Current.Properties["ServerMysql"]?.ToString() ?? "";
                User = Application.Current.Properties["UserMysql"]?.ToString() ?? "";
                Pass = Application.Current.Properties["PassMysql"]?.ToString() ?? "";
                Database = Application.Current.Properties["DatabaseMysql"]?.ToString() ?? "";
                UsuarioLogadoSetoresAcesso = Application.Current.Properties["UsuarioLogadoSetoresAcesso"]?.ToString() ?? "";
                FotosLaudosDiretorioURL = Application.Current.Properties["FotosLaudosDiretorioURL"]?.ToString() ?? "";

                // Apresentacao das fotos
                var fotos = ItensListagemFotos.OrderBy(c => c.PosicaoFoto);
                // OrderBy is lazy, so the carousel and the Count below each enumerate the sorted
                // sequence.
                carListaFotos.ItemsSource = fotos;

                // Expects at least one photo, and takes the reference from the first item as
                // passed rather than after sorting; for example, 5 photos of ref 123 give "5 fotos
                // - Ref.: 123".
                Title = (fotos.Count()).ToString() + " fotos - Ref.: " + VarItensListagemFotos[0].CodigoImovel;
            }
        }
    }
}
