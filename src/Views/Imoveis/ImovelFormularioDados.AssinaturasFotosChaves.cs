/*
 * Backs part of a property-form page with four remote lookups: it warns when an approved property
 * already has the same address, asks for a login to stamp a conference, approval or update on the
 * laudo, loads the property's photo list, and shows its latest key movement. Each lookup builds a
 * parameterized SQL string and sends it with a dictionary of @-named values to
 * WebServiceWill.ConsultaGenericaWebService. The JSON reply is then read with Json.NET into arrays
 * or collections. Page fields carry state between steps: SourceLaudoImovel supplies the inputs and
 * receives the stamps, varUsuarioAutenticado and varSenhaAutenticado pass credentials from
 * InputBox to AutenticaUsuario, and itenslistagemfotos is filled here and handed to the photo
 * page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using ImoCorretor.Classes;
using Newtonsoft.Json;

namespace ImoCorretor.Views.Imoveis
{
    public partial class ImovelFormularioDados : ContentPage
    {
        //******************************************************
        //VERIFICO SE O ENDEREÇO JA FOI CADASTRADO PREVIAMENTE
        //******************************************************
        private async Task<string> VerificaEnderecoCadastrado()
        {
            //VERIFICO INICIALMENTE SE O ENDEREÇO JA EXISTE
            var varValores = new Dictionary<string, object>
            {
                { "codigo", SourceLaudoImovel.Codigo?.Trim() ?? "" }, { "setor", SourceLaudoImovel.Setor?.Trim() ?? "" }, { "cep", SourceLaudoImovel.Cep?.Trim() ?? "" },
                { "numero", SourceLaudoImovel.endereco_numero?.Trim() ?? "" }, { "bloco", SourceLaudoImovel.endereco_bloco?.Trim() ?? "" }, { "apto", SourceLaudoImovel.endereco_apto?.Trim() ?? "" },
                { "cobertura", SourceLaudoImovel.endereco_cobertura?.Trim() ?? "" }, { "sala", SourceLaudoImovel.endereco_sala?.Trim() ?? "" }, { "casa", SourceLaudoImovel.endereco_casa?.Trim() ?? "" },
                { "loja", SourceLaudoImovel.endereco_loja?.Trim() ?? "" }, { "lote", SourceLaudoImovel.endereco_lote?.Trim() ?? "" }, { "quadra", SourceLaudoImovel.endereco_quadra?.Trim() ?? "" },
                { "bairro", SourceLaudoImovel.Bairro?.Trim() ?? "" }
            };
            // Leaves out the laudo being edited (same Codigo) and deleted rows, then requires
            // every address part to be equal. Because null parts are sent as "", a blank part
            // matches only rows whose column holds an empty string, not rows where it is NULL.
            string varStrCondicoes = "Codigo<>@codigo";
            varStrCondicoes = varStrCondicoes + " AND `setor`=@setor";
            varStrCondicoes = varStrCondicoes + " AND `OPERACAO`<>'EXCLUIDO'";
            varStrCondicoes = varStrCondicoes + " AND (`aprovado_por`<>'' and not `aprovado_por` is null)"; //ANALISO APENAS IMOVEIS QUE ESTÃO APROVADOS PARA NAO PERDER LAUDOS EM ANDAMENTO
            varStrCondicoes = varStrCondicoes + " AND `cep` = @cep";
            varStrCondicoes = varStrCondicoes + " AND `endereco_numero` = @numero";
            varStrCondicoes = varStrCondicoes + " AND `endereco_bloco` = @bloco";
            varStrCondicoes = varStrCondicoes + " AND `endereco_apto` = @apto";
            varStrCondicoes = varStrCondicoes + " AND `endereco_cobertura` = @cobertura";
            varStrCondicoes = varStrCondicoes + " AND `endereco_sala` = @sala";
            varStrCondicoes = varStrCondicoes + " AND `endereco_casa` = @casa";
            varStrCondicoes = varStrCondicoes + " AND `endereco_loja` = @loja";
            varStrCondicoes = varStrCondicoes + " AND `endereco_lote` = @lote";
            varStrCondicoes = varStrCondicoes + " AND `endereco_quadra` = @quadra";
            varStrCondicoes = varStrCondicoes + " AND `Bairro` = @bairro";

            // Only the number of rows returned matters to the caller; the selected columns are
            // deserialized into Imovel but never read here.
            string varStrSelectSincOrcCad = "SELECT id,tipo,Codigo,CONCAT(Endereco,', ',endereco_numero,' ',complemento) as EnderecoCompleto,OPERACAO,`Valor Aluguel` as ValorSemTaxas";

            varStrSelectSincOrcCad = varStrSelectSincOrcCad + " FROM imoveis_venda";

            varStrSelectSincOrcCad = varStrSelectSincOrcCad + " WHERE " + varStrCondicoes;

            varStrSelectSincOrcCad = varStrSelectSincOrcCad + " ORDER BY id";

            // Reset before the query, so any path that does not find a match ends with the flag
            // false.
            varImovelJaExiste = false;

            WebServiceWill Busca = new WebServiceWill();

            try
            {
                // The call sits inside the try, so a network failure goes to the catch instead of
                // escaping the method.
                string varStrResultadoImoveis = await Busca.ConsultaGenericaWebService(varStrSelectSincOrcCad, varValores);

                Imovel[] varResultadoRequisicoesImoveis = JsonConvert.DeserializeObject<Imovel[]>(varStrResultadoImoveis);

                // One or more matches count as a duplicate: the flag is set, the warning frame is
                // shown and "ok" is returned, while IsBusy is left as it was.
                if (varResultadoRequisicoesImoveis != null && varResultadoRequisicoesImoveis.Count() > 0)
                {
                    varImovelJaExiste = true;

                    fraAvisoEndRepetido.IsVisible = true;

                    return "ok";
                }
                else
                {
                    // No match and a failed call both return "erro_busca_cep" with the flag false
                    // and the frame hidden, so the returned string alone cannot tell them apart.
                    base.IsBusy = false;

                    varImovelJaExiste = false;

                    fraAvisoEndRepetido.IsVisible = false;


                    return "erro_busca_cep";
                }
            }
            catch (Exception ex1)
            {
                base.IsBusy = false;

                // Shows the full exception text in an action sheet with a single OK choice.
                await base.DisplayActionSheet(
                "PROBLEMA COM CONEXÃO DE INTERNET: " + ex1,
                "OK",
                null);

                varImovelJaExiste = false;

                fraAvisoEndRepetido.IsVisible = false;

                return "erro_busca_cep";
            }
        }
        /// <summary>
        /// Runs the repeated-address check each time the bound field loses focus; the handler does
        /// not wait for a result.
        /// </summary>
        private void VerificaRepetido_Unfocused(object sender, FocusEventArgs e)
        {
            AguardaBuscaEnderecoRepetido();
        }

        /// <summary>
        /// Builds a modal login page in code and returns a Task that stays pending until OK or
        /// Cancel is tapped. A TaskCompletionSource turns the button callback into the awaited
        /// result: the upper-cased user name on OK, null on Cancel.
        /// </summary>
        private static Task<String> InputBox(INavigation navigation, string TipoAutenticacao)
        {
            var tcs = new TaskCompletionSource<String>();

            var lblTipoAutent = new Label { Text = TipoAutenticacao ?? "" };
            lblTipoAutent.HorizontalOptions = LayoutOptions.Center;
            lblTipoAutent.FontAttributes = FontAttributes.Bold;

            var lblUsuario = new Label { Text = "NOME DO USUÁRIO:" };
            // Requires a "Login" entry in Application.Current.Properties, because the dictionary
            // indexer throws when the key is missing.
            var txtInputUsuario = new Entry { Text = Xamarin.Forms.Application.Current.Properties["Login"].ToString().ToUpper() ?? "" };

            var lblSenha = new Label { Text = "Entre com a SENHA:" };
            var txtInputSenha = new Entry { Text = "", IsPassword = true };

            var btnOk = new Button
            {
                Text = "Ok",
                WidthRequest = 100,
                BackgroundColor = Color.FromRgb(0.8, 0.8, 0.8)
            };
            // Stores the user name and password exactly as typed in the shared fields that
            // AutenticaUsuario reads. Only the awaited result is upper-cased: typing "ana" sets
            // varUsuarioAutenticado to "ana" and completes the task with "ANA".
            btnOk.Clicked += async (s, e) =>
            {
                // close page
                varUsuarioAutenticado = txtInputUsuario.Text;
                varSenhaAutenticado = txtInputSenha.Text;

                var result = txtInputUsuario.Text;

                // The modal is closed before SetResult, so the awaiting caller continues with the
                // login page already gone.
                await navigation.PopModalAsync();
                // pass result
                tcs.SetResult(result.ToUpper());
            };

            var btnCancel = new Button
            {
                Text = "Cancel",
                WidthRequest = 100,
                BackgroundColor = Color.FromRgb(0.8, 0.8, 0.8)
            };
            // Clears both shared credentials and completes with null, which AutenticaUsuario
            // treats as an abort and answers with false.
            btnCancel.Clicked += async (s, e) =>
            {
                varUsuarioAutenticado = "";
                varSenhaAutenticado = "";

                // close page
                await navigation.PopModalAsync();

                // pass empty result
                tcs.SetResult(null);
            };

            var slButtons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { btnOk, btnCancel }
            };

            var stackTela = new StackLayout
            {
                Padding = new Thickness(0, 40, 0, 0),
                Margin = new Thickness(20, 40, 20, 40),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Children = { lblTipoAutent, lblUsuario, txtInputUsuario, lblSenha, txtInputSenha, slButtons },
            };

            // create and show page
            var page = new ContentPage();
            page.Content = stackTela;
            // The push is not awaited, so the focus request and the return of the still-pending
            // task happen right away.
            navigation.PushModalAsync(page);
            // open keyboard
            txtInputSenha.Focus();

            return tcs.Task;
        }

        /// <summary>
        /// Each of the three buttons passes a fixed label that is both the modal heading and the
        /// key AutenticaUsuario compares to choose the permission column and which laudo fields to
        /// stamp; the returned Task is not awaited.
        /// </summary>
        private void btnAutenticaUltimaAtualizacao_Clicked(object sender, EventArgs e)
        {
            AutenticaUsuario("ATUALIZAÇÃO LAUDO");
        }

        private void btnAutenticaAprovacao_Clicked(object sender, EventArgs e)
        {
            AutenticaUsuario("APROVAÇÃO LAUDO");
        }

        private void btnAutenticaConferencia_Clicked(object sender, EventArgs e)
        {
            AutenticaUsuario("CONFERÊNCIA LAUDO");
        }

        /// <summary>
        /// Returns true only when the entered credentials match an active, unblocked user who holds
        /// the permission for this label and the stamps were written; every other path returns
        /// false.
        /// </summary>
        private async Task<bool> AutenticaUsuario(string TipoAutenticacao)
        {
            var result = await InputBox(Navigation, TipoAutenticacao);

            if (result == null)
            {
                return false;
            }

            // Accepts a user whose status is not EXCLUIDO or is NULL, and whose bloqueado flag is
            // 'N'.
            string CondicoesAutenticaUsuario = "(`status`<>'EXCLUIDO' or `status` IS NULL) and bloqueado='N'";

            CondicoesAutenticaUsuario = CondicoesAutenticaUsuario + " AND `Nome do Usuario`=@usuario AND `senha_app_imogerencia`=@senha";

            // Adds the permission flag for the label, so "APROVAÇÃO LAUDO" also requires
            // poder_aprovar_laudo='S'; any other label adds no permission filter.
            if (TipoAutenticacao == "CONFERÊNCIA LAUDO")
            {
                CondicoesAutenticaUsuario = CondicoesAutenticaUsuario + " AND poder_conferir_laudo='S'";
            }
            else if (TipoAutenticacao == "APROVAÇÃO LAUDO")
            {
                CondicoesAutenticaUsuario = CondicoesAutenticaUsuario + " AND poder_aprovar_laudo='S'";
            }
            else if (TipoAutenticacao == "ATUALIZAÇÃO LAUDO")
            {
                CondicoesAutenticaUsuario = CondicoesAutenticaUsuario + " AND poder_atualizar_laudo='S'";
            }






            string varStrSelectAutenticaUsuario = "SELECT id,`Nome do Usuario` as Nome,setor as Setor, setores_acesso as SetoresAcesso,Observacao as Funcao, bloqueado as Bloqueado, ONLINE as Online";

            varStrSelectAutenticaUsuario = varStrSelectAutenticaUsuario + " FROM `usuario`";

            varStrSelectAutenticaUsuario = varStrSelectAutenticaUsuario + " WHERE " + CondicoesAutenticaUsuario;

            WebServiceWill buscaInfoImoveis = new WebServiceWill();


            // Sends the shared fields set by InputBox, not the upper-cased result, so the name
            // goes out in the case it was typed. This call sits outside the try below.
            string varStrResultadoAutenticacao = await buscaInfoImoveis.ConsultaGenericaWebService(varStrSelectAutenticaUsuario, new Dictionary<string, object> { { "usuario", varUsuarioAutenticado ?? "" }, { "senha", varSenhaAutenticado ?? "" } });

            try
            {
                User[] varResultadoRequisicoesAutentica = JsonConvert.DeserializeObject<User[]>(varStrResultadoAutenticacao);

                // A null reply makes Length throw, and the catch then reports it as a connection
                // problem.
                if (varResultadoRequisicoesAutentica.Length != 0)
                {
                    // Each matching row writes the same values, so several matches give the same
                    // result as one; the time stamped is DateTime.Now on the device.
                    foreach (var item in varResultadoRequisicoesAutentica)
                    {
                        if (TipoAutenticacao == "CONFERÊNCIA LAUDO")
                        {
                            SourceLaudoImovel.data_conferencia = DateTime.Now;
                            SourceLaudoImovel.conferido_por = varUsuarioAutenticado;

                            // Moves focus to the button that was just used.
                            btnAutenticaConferencia.Focus();
                        }
                        else if (TipoAutenticacao == "APROVAÇÃO LAUDO")
                        {
                            SourceLaudoImovel.data_aprovacao = DateTime.Now;
                            SourceLaudoImovel.aprovado_por = varUsuarioAutenticado;

                            btnAutenticaAprovacao.Focus();
                        }
                        else if (TipoAutenticacao == "ATUALIZAÇÃO LAUDO")
                        {
                            SourceLaudoImovel.data_atualizacao = DateTime.Now;
                            SourceLaudoImovel.atualizado_por = varUsuarioAutenticado;

                            btnAutenticaUltimaAtualizacao.Focus();
                        }
                    }
                }
                else
                {
                    base.IsBusy = false;

                    await base.DisplayActionSheet(
                    "Usuário ou Senha INVÁLIDO",
                    "OK",
                    null);
                    return false;
                }
            }
            catch (Exception ex)
            {
                base.IsBusy = false;

                await base.DisplayActionSheet(
                "PROBLEMA COM CONEXÃO DE INTERNET: " + ex,
                "OK",
                null);
                return false;
            }













            return true;
        }






        /// <summary>
        /// Loads the photos of the current property's Codigo that are not marked as excluded,
        /// ordered by the ordem column. The server builds UrlFoto by joining
        /// FotosLaudosDiretorioURL and nome_foto. The method always returns an empty string; its
        /// effect is the field and carousel it updates.
        /// </summary>
        public async Task<string> LoadListagemFotos()
        {
            WebServiceWill Busca = new WebServiceWill();

            string varStrSelectNFotos = "";


            varStrSelectNFotos = "tbFOT.excluido='N'";
            varStrSelectNFotos = varStrSelectNFotos + " AND tbFOT.codigo_imovel=@codigo";

            string varStrSelect = "";


            // PosicaoFoto and selecionar come back as constants; the real positions are assigned
            // after the reply is read.
            varStrSelect = "SELECT 0 as PosicaoFoto,'N' as selecionar, tbFOT.id_foto as IdFoto,tbFOT.codigo_imovel as CodigoImovel,tbFOT.nome_foto as NomeFoto,tbFOT.Status,tbFOT.titulo_grupo as TituloGrupo";
            varStrSelect = varStrSelect + ",CONCAT(@url,tbFOT.nome_foto) as UrlFoto";

            varStrSelect = varStrSelect + " FROM `foto_imoveis` tbFOT ";
            varStrSelect = varStrSelect + " WHERE " + varStrSelectNFotos;
            varStrSelect = varStrSelect + " ORDER BY tbFOT.ordem;";





            string varStrResultado = await Busca.ConsultaGenericaWebService(varStrSelect, new Dictionary<string, object> { { "codigo", this.SourceLaudoImovel.Codigo ?? "" }, { "url", FotosLaudosDiretorioURL ?? "" } });

            try
            {
                itenslistagemfotos = JsonConvert.DeserializeObject<ObservableCollection<ImovelFoto>>(varStrResultado);


                if (itenslistagemfotos != null)
                {
                    // Numbers the photos from 1 in ordem order, so three photos get positions 1, 2
                    // and 3.
                    int intIndex = 0;
                    foreach (ImovelFoto item in itenslistagemfotos)
                    {
                        intIndex = intIndex + 1;
                        item.PosicaoFoto = intIndex;
                    }

                    // The carousel source is replaced only on a non-null reply. A null reply still
                    // overwrites itenslistagemfotos with null, while the carousel keeps showing
                    // its earlier items.
                    this.carListaFotos.ItemsSource = itenslistagemfotos;
                }
            }
            catch (Exception)
            {
                // When the reply cannot be parsed, its raw text is shown as the alert message.
                await DisplayAlert("PROBLEMA COM WEBSERVICE", varStrResultado, "OK");
            }

            return "";
        }

        private void MostraFotosImovel(object sender, EventArgs e)
        {
            // Passes whatever collection the last LoadListagemFotos call left in the field, and
            // pushes the photo page onto the navigation stack without awaiting.
            var itensFotos = new ImovelFotos(itenslistagemfotos);

            Navigation.PushAsync(itensFotos);
        }

        //CHAVES E MOVIMENTAÇÕES
        public async void LoadInformacoesChaves()
        {
            // Queries only for a key number above zero; zero or a negative value takes the else
            // branch, which shows grey placeholders.
            if (this.SourceLaudoImovel.chaves_numero > 0)
            {
                WebServiceWill Busca = new WebServiceWill();
                // Upper-cases the sector and renames VENDA to CORRETAGEM to match the sector
                // values stored for key movements, so "Venda" is sent as "CORRETAGEM" and
                // "aluguel" as "ALUGUEL".
                string varSetorImovel = this.SourceLaudoImovel.Setor.ToUpper();
                varSetorImovel = varSetorImovel.Replace("VENDA", "CORRETAGEM");

                string varStrSelect = "SELECT tbMOV.id,tbMOV.tipo,tbMOV.registro_data,tbMOV.data,tbMOV.obs,tbMOV.setor,tbMOV.nome_usuario as id_usuario,tbUSU.`Nome do Usuario` as usuario,tbMOV.numero_chave,tbMOV.codigo_imovel FROM movimentacao_chaves tbMOV";
                varStrSelect = varStrSelect + " LEFT JOIN usuario tbUSU ON tbUSU.id=tbMOV.nome_usuario";
                // ORDER BY ID DESC LIMIT 1 keeps only the newest movement for this property, key
                // number and sector; the key number is written into the SQL as a number rather
                // than passed as a parameter.
                varStrSelect = varStrSelect + " WHERE tbMOV.codigo_imovel=@codigo AND tbMOV.numero_chave=" + this.SourceLaudoImovel.chaves_numero + " AND tbMOV.setor=@setor order BY ID DESC LIMIT 1";





                string varStrResultado = await Busca.ConsultaGenericaWebService(varStrSelect, new Dictionary<string, object> { { "codigo", this.SourceLaudoImovel.Codigo ?? "" }, { "setor", varSetorImovel } });

                try
                {
                    // At most one item arrives because of LIMIT 1. An empty reply runs the loop
                    // zero times and leaves every label as it was.
                    ObservableCollection<InformacaoChaves> itensChaves = JsonConvert.DeserializeObject<ObservableCollection<InformacaoChaves>>(varStrResultado);

                    if (itensChaves != null)
                    {
                        foreach (InformacaoChaves item in itensChaves)
                        {
                            if (!string.IsNullOrWhiteSpace(item.tipo))
                            {
                                this.TxtStatusChaves.Text = "Status: " + item.tipo;
                            }
                            else
                            {
                                this.TxtStatusChaves.Text = "Status: ";
                                // The empty-value branches only set text and grey colour; the
                                // filled branches do not set a colour, so each label keeps
                                // whatever colour it already had.
                                this.TxtStatusChaves.TextColor = Color.FromHex("#bdbdbd");
                            }

                            if (!string.IsNullOrWhiteSpace(item.registro_data))
                            {
                                // Convert.ToDateTime parses the text with the current culture and
                                // shows it as dd/MM/yyyy. A string it cannot parse throws
                                // FormatException, which the catch turns into an alert showing the
                                // raw reply.
                                this.TxtDataUltimoMovimento.Text = "Data: " + String.Format("{0:dd/MM/yyyy}", Convert.ToDateTime(item.registro_data));
                            }
                            else
                            {
                                // With no date, only the colour changes and the label keeps its
                                // existing text.
                                this.TxtDataUltimoMovimento.TextColor = Color.FromHex("#bdbdbd");
                            }

                            if (!string.IsNullOrWhiteSpace(item.usuario))
                            {
                                this.TxtReponsavelUltimoMovimento.Text = "Usuário: " + item.usuario;
                            }
                            else
                            {
                                this.TxtReponsavelUltimoMovimento.Text = "Usuário: ";
                                this.TxtReponsavelUltimoMovimento.TextColor = Color.FromHex("#bdbdbd");
                            }

                            if (!string.IsNullOrWhiteSpace(item.obs))
                            {
                                this.TxtObservacoesChaves.Text = "Observações: " + item.obs;
                            }
                            else
                            {
                                this.TxtObservacoesChaves.Text = "Observações: ";
                                this.TxtObservacoesChaves.TextColor = Color.FromHex("#bdbdbd");
                            }

                            // After a RETIRADA DEFINITIVA the panel number shows 0 and the
                            // location is blanked, the same as when the property has no key
                            // number.
                            if (item.tipo == "RETIRADA DEFINITIVA")
                            {
                                this.TxtNumeroPainel.Text = "Número Chave no Painel: 0";
                                this.TxtNumeroPainel.TextColor = Color.FromHex("#bdbdbd");

                                this.TxtLocalChaves.Text = "Local das Chaves: ";
                                this.TxtLocalChaves.TextColor = Color.FromHex("#bdbdbd");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    await DisplayAlert("PROBLEMA COM WEBSERVICE", varStrResultado, "OK");
                }
            }
            else
            {
                // Without a key number every label is reset to its empty caption in grey, except
                // the date label, which only turns grey and keeps its text.
                this.TxtStatusChaves.Text = "Status: ";
                this.TxtStatusChaves.TextColor = Color.FromHex("#bdbdbd");
                this.TxtNumeroPainel.Text = "Número Chave no Painel: 0";
                this.TxtNumeroPainel.TextColor = Color.FromHex("#bdbdbd");
                this.TxtLocalChaves.Text = "Local das Chaves: ";
                this.TxtLocalChaves.TextColor = Color.FromHex("#bdbdbd");

                this.TxtReponsavelUltimoMovimento.Text = "Usuário: ";
                this.TxtReponsavelUltimoMovimento.TextColor = Color.FromHex("#bdbdbd");

                this.TxtDataUltimoMovimento.TextColor = Color.FromHex("#bdbdbd");
                
                this.TxtObservacoesChaves.Text = "Observações: ";
                this.TxtObservacoesChaves.TextColor = Color.FromHex("#bdbdbd");
            }
        }

        private void SelecaoSituacaoImovel(object sender, EventArgs e)
        {
        }
    }
}
