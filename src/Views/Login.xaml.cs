/*
 * Authenticates a company unit (polo) and then a user against a web service before opening the
 * app's main page, keeping the results in Application.Current.Properties. The constructor starts
 * VerificaPolos without awaiting it, so TrazLoginSalvo runs as soon as the polo check reaches its
 * first pending await. VerificaPolo reads the stored polo credentials or asks for them in a modal
 * page built by InputBox, queries the polos table, stores the returned connection fields and keeps
 * the row in dadospolo. BtnLogin_Clicked queries the usuario table, copies the permission columns
 * into the page's fields, persists them through SalvaLogin and replaces MainPage with one built
 * from dadospolo.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ImoCorretor.Classes;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ImoCorretor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : ContentPage
    {
        /// <summary>
        /// These defaults stay in place until a successful login overwrites them. SalvaLogin is
        /// also called from VerificaPolo before any login, so at that point these default values
        /// (0, "", "N", "AVULSO") are the ones written to Properties.
        /// </summary>
        public int? IdUsuario = 0;
        public string UsuarioLogadoSetoresAcesso = "";
        public string UsuarioVerproprietario = "N";
        public string UsuarioPoderVerProprietarioTodosImoveis = "N";
        public string FotosLaudosDiretorioURL = "";
        public string UsuarioPerfilImovel = "AVULSO";
        public string Funcao = "";
        public string UsuarioPoderAlterarLaudo = "";

        /// <summary>
        /// Stays a new, empty Polo until VerificaPolo assigns a returned row. It is passed to
        /// MainPage when login succeeds.
        /// </summary>
        public Polo dadospolo = new Polo();

        public Login()
        {
            InitializeComponent();

            // Binding the page to itself lets bindings in the page's markup resolve against its
            // own properties, such as IsBusy.
            this.BindingContext = this;

            // VerificaPolos is async void and is not awaited, so IsBusy is set back to false here
            // while the polo check may still be waiting on the network. VerificaPolos clears
            // IsBusy again when it finishes.
            IsBusy = true;
            VerificaPolos();            
            // This needs the txtLogin, txtSenha and btnSalvar controls that InitializeComponent
            // created above.
            TrazLoginSalvo();
            IsBusy = false;

            BtnLogin.Clicked += BtnLogin_Clicked;
            BtnSair.Clicked += BtnSair_Clicked;
            BtnTrocarPolo.Clicked += BtnTrocarPolo_Clicked;
        }


        /// <summary>
        /// Ends the process when NetworkAccess is anything other than Internet, including
        /// constrained or local access, and also when VerificaPolo returns false. When it returns
        /// normally, the polo data is stored and the page stays open.
        /// </summary>
        public async void VerificaPolos()
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                await DisplayAlert("INTERNET OFFLINE", "VOCÊ ESTÁ SEM CONEXÃO COM A INTERNET!", "OK");
                System.Environment.Exit(0);
            }

            var verificaPolo = await VerificaPolo();

            if (!verificaPolo)
            {
                System.Environment.Exit(0);
            }

            IsBusy = false;
        }


        /// <summary>
        /// Returns true when the query returns at least one polo row. It returns false when there
        /// are no rows or when parsing the response throws.
        /// </summary>
        async private Task<bool> VerificaPolo()
        {
            string PoloNome = "";
            string PoloSenha = "";

            // Only PoloId is checked, but PoloNome and PoloSenha are read. The loop below writes
            // all three keys together.
            if (Application.Current.Properties.ContainsKey("PoloId"))
            {
                PoloNome = Application.Current.Properties["PoloNome"].ToString();
                PoloSenha = Application.Current.Properties["PoloSenha"].ToString();
            }
            else
            {
                // InputBox writes PoloNome and PoloSenha only when Ok is pressed. After Cancel the
                // keys are absent, the names stay empty strings, and the query is sent with empty
                // parameters.
                await InputBox(this.Navigation);

                if (Application.Current.Properties.ContainsKey("PoloNome"))
                {
                    PoloNome = Application.Current.Properties["PoloNome"].ToString();
                    PoloSenha = Application.Current.Properties["PoloSenha"].ToString();
                }

            }

            IsBusy = true;
            // The aliases match the property names of Polo so JsonConvert can map each column. The
            // polo name and password are bound through @polo and @senha from the dictionary below.
            var queryString = "SELECT id as Id,polo as NomePolo,bloqueado as Bloqueado,bloqueado_motivo as BloqueadoMotivo,nome_fantasia as NomeFantasia,nome_completo as RazaoSocial,senha_polo_mobile as Senha, dados_servidor as ServerMysql, porta_servidor as PortaMysql, dados_usuario as UserMysql, dados_base_dados as DatabaseMysql, dados_senha as PassMysql";
            queryString += " FROM `polos`";
            queryString += " WHERE `polo`=@polo AND `senha_polo_mobile`=@senha";

            WebServiceWill FuncaoWebService = new WebServiceWill();
            string WsRetorno = await FuncaoWebService.ConsultaWebServicePolos(queryString, new Dictionary<string, object> { { "polo", PoloNome }, { "senha", PoloSenha } });

            try
            {
                // If the response is not a JSON array, parsing throws. A JSON null gives a null
                // array, and the Length check then throws. Both cases land in the catch below.
                Polo[] PoloRetornoJson = JsonConvert.DeserializeObject<Polo[]>(WsRetorno);

                if (PoloRetornoJson.Length > 0)
                {

                    // Each row overwrites the same keys and dadospolo, so if several rows come
                    // back the last one wins.
                    foreach (var item in PoloRetornoJson)
                    {

                        // A blocked polo ends the process after the alert. Any earlier rows in the
                        // loop have already been saved.
                        if(item.Bloqueado == "S")
                        {
                            await DisplayAlert("BLOQUEIO", "ESTE POLO ESTÁ COM BLOQUEIO!", "OK");
                            IsBusy = true;
                            System.Environment.Exit(0);
                        }

                        // PoloSenha is replaced with the password returned by the server, so later
                        // starts reuse it and skip the prompt.
                        Application.Current.Properties["PoloId"] = item.Id;
                        Application.Current.Properties["PoloNome"] = item.NomePolo;
                        Application.Current.Properties["PoloNomeFantasia"] = item.NomeFantasia;
                        Application.Current.Properties["PoloSenha"] = item.Senha;
                        Application.Current.Properties["PoloRazaoSocial"] = item.RazaoSocial;
                        Application.Current.Properties["ServerMysql"] = item.ServerMysql;
                        Application.Current.Properties["UserMysql"] = item.UserMysql;
                        Application.Current.Properties["PassMysql"] = item.PassMysql;
                        Application.Current.Properties["DatabaseMysql"] = item.DatabaseMysql;
                        await Application.Current.SavePropertiesAsync();

                        dadospolo = item;
                        lblEmpresa.Text = item.RazaoSocial;
                    }


                    // SalvaLogin reads btnSalvar. With the toggle off it calls RemoveLogin, which
                    // deletes any stored Senha and SalvarLogin.
                    SalvaLogin();
                    IsBusy = false;

                    return true;
                }
                else
                {
                    await DisplayAlert("RETORNO", "POLO não encontrado, tente novamente!", "OK");
                    return false;
                }

            }
            catch (Exception ex)
            {
                IsBusy = false;
                // The action sheet serves as a message box. The error text is the title, and "OK"
                // is the only button.
                await DisplayActionSheet("PROBLEMA COM WEBSERVICE => " + ex.Message, "OK", null);
                return false;
            }

        }

        /// <summary>
        /// Builds an input page in code and shows it modally. The returned task completes when Ok
        /// (with the polo text) or Cancel (with null) is pressed. VerificaPolo ignores the result
        /// and reads PoloNome and PoloSenha from Properties instead.
        /// </summary>
        private static Task<string> InputBox(INavigation navigation)
        {
            // create a task completion source
            var tcs = new TaskCompletionSource<string>();

            // create label
            Label lbllogo = new Label { Text = "AUTENTICAÇÃO DO POLO", HorizontalOptions = LayoutOptions.Center, FontAttributes = FontAttributes.Bold };
            Label label = new Label { Text = "DIGITE O POLO:" };

            var txtInputPolo = new Entry { Text = "" };

            // create input
            Label labellogin = new Label { Text = "Entre com a SENHA:" };

            var txtInputSenha = new Entry { Text = "", BackgroundColor = Color.Black };

            // create buttons
            var btnOk = new Button { Text = "Ok", WidthRequest = 100, BackgroundColor = Color.FromRgb(.8, .8, .8) };
            btnOk.Clicked += async (s, e) =>
            {
                // close page
                var result = txtInputPolo.Text;

                // The values are stored before the task is completed, so VerificaPolo finds them
                // when its await resumes.
                Application.Current.Properties["PoloNome"] = txtInputPolo.Text;
                Application.Current.Properties["PoloSenha"] = txtInputSenha.Text;
                await Application.Current.SavePropertiesAsync();

                await navigation.PopModalAsync();

                // pass result
                tcs.SetResult(result);
            };
            var btnCancel = new Button { Text = "Cancel", WidthRequest = 100, BackgroundColor = Color.FromRgb(.8, .8, .8) };
            btnCancel.Clicked += async (s, e) =>
            {
                // close page
                await navigation.PopModalAsync();
                // pass empty result
                tcs.SetResult(null);

            };

            // create layout
            var btns = new StackLayout() { Orientation = StackOrientation.Horizontal, Children = { btnOk, btnCancel } };
            // create layout
            var slayout = new StackLayout
            {
                Padding = new Thickness(0, 40, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Children = { lbllogo, label, txtInputPolo, labellogin, txtInputSenha, btns }
            };

            // create and show page
            var pga = new ContentPage();
            pga.Content = slayout;
            // open page
            navigation.PushModalAsync(pga);

            // PushModalAsync is not awaited, so focus is requested right after the push has
            // started.
            txtInputPolo.Focus();

            // return a task, not a task completion source
            return tcs.Task;
        }

        /// <summary>
        /// Always writes the user fields and Login. When btnSalvar is on, it also stores Senha and
        /// SalvarLogin="S", which TrazLoginSalvo uses on the next start. The SavePropertiesAsync
        /// calls are not awaited, so the method returns before saving finishes.
        /// </summary>
        private void SalvaLogin()
        {
            Application.Current.Properties["UsuarioLogadoSetoresAcesso"] = UsuarioLogadoSetoresAcesso;
            Application.Current.Properties["UsuarioPoderAlterarLaudo"] = UsuarioPoderAlterarLaudo;
            Application.Current.Properties["UsuarioVerProprietario"] = UsuarioVerproprietario;
            Application.Current.Properties["PoderVerProprietarioTodosImoveis"] = UsuarioPoderVerProprietarioTodosImoveis;
            Application.Current.Properties["UsuarioFuncao"] = Funcao;
            Application.Current.Properties["UsuarioPerfilImovel"] = UsuarioPerfilImovel;
            Application.Current.Properties["FotosLaudosDiretorioURL"] = FotosLaudosDiretorioURL;

            // IdUsuario is stored as a boxed int?. TrazLoginSalvo reads it back with ToString and
            // Convert.ToInt32.
            Application.Current.Properties["IdUsuario"] = IdUsuario;
            Application.Current.Properties["Login"] = txtLogin.Text;
            Application.Current.SavePropertiesAsync();

            if (btnSalvar.IsToggled)
            {
                Application.Current.Properties["IdUsuario"] = IdUsuario;
                Application.Current.Properties["Login"] = txtLogin.Text;
                Application.Current.Properties["Senha"] = txtSenha.Text;
                Application.Current.Properties["SalvarLogin"] = "S";
                Application.Current.Properties["UsuarioLogadoSetoresAcesso"] = UsuarioLogadoSetoresAcesso;
                Application.Current.Properties["UsuarioPoderAlterarLaudo"] = UsuarioPoderAlterarLaudo;
                Application.Current.Properties["UsuarioVerProprietario"] = UsuarioVerproprietario;
                Application.Current.Properties["PoderVerProprietarioTodosImoveis"] = UsuarioPoderVerProprietarioTodosImoveis;
                Application.Current.Properties["UsuarioFuncao"] = Funcao;
                Application.Current.Properties["UsuarioPerfilImovel"] = UsuarioPerfilImovel;
                Application.Current.Properties["FotosLaudosDiretorioURL"] = FotosLaudosDiretorioURL;

                Application.Current.SavePropertiesAsync();

            }
            else
            {
                RemoveLogin();

            }
        }


        /// <summary>
        /// Acts only when PoloId exists. PoloNomeFantasia is not in the removal list, so it keeps
        /// its last value until the next verification overwrites it.
        /// </summary>
        private void RemovePolo()
        {
            if (Application.Current.Properties.ContainsKey("PoloId"))
            {
                Application.Current.Properties.Remove("PoloId");
                Application.Current.Properties.Remove("PoloNome");
                Application.Current.Properties.Remove("PoloSenha");
                Application.Current.Properties.Remove("PoloRazaoSocial");
                Application.Current.Properties.Remove("ServerMysql");
                Application.Current.Properties.Remove("UserMysql");
                Application.Current.Properties.Remove("PassMysql");
                Application.Current.Properties.Remove("DatabaseMysql");
                Application.Current.SavePropertiesAsync();
            }
        }


        /// <summary>
        /// IdUsuario and Login are kept, so the login name is still stored. When called from
        /// SalvaLogin the guard always passes, because SalvaLogin writes IdUsuario first.
        /// </summary>
        private void RemoveLogin()
        {
            if (Application.Current.Properties.ContainsKey("IdUsuario"))
            {
                Application.Current.Properties.Remove("Senha");
                Application.Current.Properties.Remove("SalvarLogin");
                Application.Current.SavePropertiesAsync();
            }            
        }

        /// <summary>
        /// Senha is the marker key. Senha is written only in SalvaLogin's toggled branch, together
        /// with IdUsuario, Login and SalvarLogin, so those keys are present here. Example: a stored
        /// IdUsuario of 42 is read as "42" and converted back to 42.
        /// </summary>
        private void TrazLoginSalvo()
        {
            if (Application.Current.Properties.ContainsKey("Senha"))
            {
                IdUsuario = Convert.ToInt32(Application.Current.Properties["IdUsuario"].ToString());
                txtLogin.Text = Application.Current.Properties["Login"].ToString();
                txtSenha.Text = Application.Current.Properties["Senha"].ToString();

                if (Application.Current.Properties["SalvarLogin"].ToString() == "S")
                {
                    btnSalvar.IsToggled = true;
                }
            }
        }


        /// <summary>
        /// Control reaches MainPage only when the query returns at least one unblocked row. Every
        /// failure path clears IsBusy and leaves the page open, except a blocked user, which ends
        /// the process.
        /// </summary>
        private async void BtnLogin_Clicked(object sender, EventArgs e)
        {
            IsBusy = true;

            // Rows with a NULL status are included explicitly, because in SQL `status`<>'EXCLUIDO'
            // is not true when status is NULL.
            string whereLogin = "(`status`<>'EXCLUIDO' or `status` IS NULL)";
            whereLogin += " AND `Nome do Usuario`=@login AND `senha_app_imogerencia`=@senha";
            string queryString = "SELECT id,`Nome do Usuario` as Nome,setor as Setor, setores_acesso as SetoresAcesso,Observacao as Funcao, bloqueado as Bloqueado, ONLINE as Online";
            queryString += ",ver_proprietario_venda as UsuarioVerProprietario, PoderVerProprietarioTodosImoveis, perfil_corretor as PerfilCorretor, PoderAlterarLaudo";
            queryString += " ,(SELECT tbCONF.valor FROM configuracoes tbCONF WHERE identificacao='FotosLaudosDiretorioURL') as FotosLaudosDiretorioURL";
            queryString += " FROM `usuario`";
            queryString += " WHERE " + whereLogin;

            WebServiceWill FuncaoWebService = new WebServiceWill();
            // Empty entries are sent as "" so the parameter dictionary never holds a null value.
            string WsRetorno = await FuncaoWebService.ConsultaGenericaWebService(queryString, new Dictionary<string, object> { { "login", txtLogin.Text ?? "" }, { "senha", txtSenha.Text ?? "" } });

            try
            {
                var UserRetornoJson = JsonConvert.DeserializeObject<User[]>(WsRetorno);

                // A JSON null response produces a null array and the server-failure message. An
                // empty array means no matching user, so the credentials-invalid message is shown.
                if (UserRetornoJson != null)
                {
                    if (UserRetornoJson.Length > 0)
                    {
                        // As with polos, each row overwrites the same fields and the last row
                        // wins.
                        foreach (var item in UserRetornoJson)
                        {
                            // The action sheet lists the blocked user's name, sector and role as
                            // its buttons, and then the process ends.
                            if (item.Bloqueado == "S")
                            {
                                await DisplayActionSheet("Usuário Sem Acesso: ", "OK", null, "USUÁRIO:" + item.Nome, "Setor: " + item.Setor, "Função: " + item.Funcao);
                                IsBusy = true;
                                System.Environment.Exit(0);
                            }

                            IdUsuario = item.Id;
                            UsuarioLogadoSetoresAcesso = item.SetoresAcesso;
                            UsuarioPoderAlterarLaudo = item.PoderAlterarLaudo;
                            UsuarioVerproprietario = item.UsuarioVerProprietario;
                            UsuarioPoderVerProprietarioTodosImoveis = item.PoderVerProprietarioTodosImoveis;
                            UsuarioPerfilImovel = item.PerfilCorretor;
                            Funcao = item.Funcao;

                        }

                        // SalvaLogin runs after the fields are filled, so the user's own
                        // permissions are persisted, along with the saved password when the toggle
                        // is on.
                        SalvaLogin();

                        //BUSCANDO PARAMETRO LINK DAS FOTOS
                        string LinkFotosImovelSite = await FuncaoWebService.BuscaParametroCampo("LinkFotosImovelSite");
                        string CampoParaComplementoLinkFotosSite = await FuncaoWebService.BuscaParametroCampo("CampoParaComplementoLinkFotosSite");
                        // This local variable hides the field of the same name. The value
                        // SalvaLogin wrote from the field is replaced below by this parameter
                        // value.
                        string FotosLaudosDiretorioURL = await FuncaoWebService.BuscaParametroCampo("FotosLaudosDiretorioURL");

                        Application.Current.Properties["LinkFotosImovelSite"] = LinkFotosImovelSite;
                        Application.Current.Properties["CampoParaComplementoLinkFotosSite"] = CampoParaComplementoLinkFotosSite;
                        Application.Current.Properties["FotosLaudosDiretorioURL"] = FotosLaudosDiretorioURL;
                        await Application.Current.SavePropertiesAsync();

                        //ATUALIZANDO STATUS

                        string queryStringStatus = "UPDATE `usuario` SET `OCUPACAO`='ENTROU NO APP' WHERE `id`=" + IdUsuario.ToString();
                        // The status update is not awaited in any special way for its outcome. A
                        // response that cannot be parsed is reported below, but the login still
                        // continues to MainPage.
                        var WsRetornoStatus = await FuncaoWebService.InsertUpdateDeleteWebService(queryStringStatus);

                        try
                        {
                            RetornoInsertUpdateDelete[] RetornoJsonStatus = JsonConvert.DeserializeObject<RetornoInsertUpdateDelete[]>(WsRetornoStatus);
                            bool StatusAtualizado = RetornoJsonStatus.Length != 0;
                        }
                        catch (Exception ex)
                        {
                            IsBusy = false;
                            await DisplayActionSheet("PROBLEMA CONEXÃO COM INTERNET: " + ex, "OK", null);
                        }

                        IsBusy = false;

                        // Replacing MainPage discards this login page. The polo row captured in
                        // dadospolo is passed on to the new page.
                        Application.Current.MainPage = new MainPage(dadospolo);

                    }
                    else
                    {
                        IsBusy = false;
                        await DisplayActionSheet("Usuário ou Senha INVÁLIDO", "OK", null);
                    }
                }
                else
                {
                    IsBusy = false;
                    await DisplayActionSheet("Conexão com SERVIDOR falhou!", "OK", null);
                }

            }
            catch (Exception ex)
            {
                IsBusy = false;
                await DisplayActionSheet("PROBLEMA COM CONEXÃO DE INTERNET: " + ex, "OK", null);
            }


        }

        /// <summary>
        /// Shows the busy state for two seconds, then ends the process with exit code 1.
        /// </summary>
        private async void BtnSair_Clicked(object sender, EventArgs e)
        {
            IsBusy = true;
            await DandoUmTempo(2000);

            System.Environment.Exit(1);
        }


        /// <summary>
        /// Removing PoloId first means VerificaPolos finds no stored polo and opens the InputBox
        /// prompt again.
        /// </summary>
        private async void BtnTrocarPolo_Clicked(object sender, EventArgs e)
        {
            RemovePolo();

            IsBusy = true;
            await DandoUmTempo(1000);

            VerificaPolos();
        }

        /// <summary>
        /// Waits the given number of milliseconds.
        /// </summary>
        private async Task DandoUmTempo(int valor)
        {
            await Task.Delay(valor);
        }

    }

}
