/*
 * Builds the app's Shell page from a Polo and the logged-in session. It copies the company's trade
 * name and reads the user's login, sectors and function and the MySQL connection settings from
 * Application.Current.Properties, then binds to itself so XAML can display these values.
 */
using System.ComponentModel;
using ImoCorretor.Classes;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor
{
    [DesignTimeVisible(false)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : Shell
    {

        public Polo dadospolo;
        public string UsuarioLogado { get; set; }
        public string UsuarioSetor { get; set; }
        public string UsuarioFuncao { get; set; }

        public string NomeEmpresa { get; set; }

        /// <summary>
        /// Connection settings stay empty strings when no ServerMysql key is stored.
        /// </summary>
        public string Host = "";
        public string User = "";
        public string Pass = "";
        public string Database = "";

        public MainPage(Polo DadosPolo)
        {
            InitializeComponent();
            // DadosPolo must not be null, since NomeFantasia is read from it straight away.
            dadospolo = DadosPolo;
            NomeEmpresa = dadospolo.NomeFantasia;

            // The other login keys are read unchecked, so they must exist whenever IdUsuario does;
            // the sectors and function are null for a user who has none.
            if (Application.Current.Properties.ContainsKey("IdUsuario"))
            {
                UsuarioLogado = Application.Current.Properties["Login"].ToString();
                UsuarioSetor = Application.Current.Properties["UsuarioLogadoSetoresAcesso"]?.ToString() ?? "";
                UsuarioFuncao = Application.Current.Properties["UsuarioFuncao"]?.ToString() ?? "";
            }


            // Only ServerMysql is checked, so the other three MySQL keys must be saved together
            // with it.
            if (Application.Current.Properties.ContainsKey("ServerMysql"))
            {
                Host = Application.Current.Properties["ServerMysql"]?.ToString() ?? "";
                User = Application.Current.Properties["UserMysql"]?.ToString() ?? "";
                Pass = Application.Current.Properties["PassMysql"]?.ToString() ?? "";
                Database = Application.Current.Properties["DatabaseMysql"]?.ToString() ?? "";
            }

            // This comes last because these properties raise no change notifications, so bindings
            // only see values already assigned.
            BindingContext = this;
        }
    }
}
