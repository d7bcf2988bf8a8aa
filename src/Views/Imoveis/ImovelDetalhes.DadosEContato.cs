/*
 * Fills the property detail page from the already loaded imovel field and handles its contact
 * actions. AtualizaDadosNoForm writes the labels from imovel and gives empty fields a separate
 * text color. It then starts LoadListagemFotos, which posts a parameterised photo query to the web
 * service and binds the numbered result to carListaFotos. MostraFotosImovel later hands that same
 * collection to the photo page. A phone tap goes through an action sheet into
 * FuncaoTelefoneAposClick, which opens WhatsApp through the InputBox modal, SMS or the dialer,
 * then asks for the property's current status and saves it with GravaAtualizacaoImovel.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Collections.Generic;
using ImoCorretor.Classes;
using System.Threading.Tasks;
using Xamarin.Essentials;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.ObjectModel;

namespace ImoCorretor.Views.Imoveis
{
    public partial class ImovelDetalhes : ContentPage
    {

        /// <summary>
        /// Copies imovel into the page's labels, adding a caption in front of each value. When a
        /// text field is missing, the label still gets its bare caption, and its TextColor is
        /// switched to #bdbdbd so the gap stands out. Requires imovel and imovel.Setor to be
        /// non-null, because Setor is converted with ToString. It ends by starting the photo load.
        /// </summary>
        public void AtualizaDadosNoForm()
        {

            TxtEndereco.Text = imovel.EnderecoCompleto;

            // The same test repeats for every text field below: null, empty or whitespace-only all
            // count as missing and take the else branch.
            if (!string.IsNullOrWhiteSpace(imovel.Localizacao))
            {
                TxtLocalizacao.Text = "Ref.Localização: " + imovel.Localizacao;
            }
            else
            {
                TxtLocalizacao.Text = "Ref.Localização: " + "";
                TxtLocalizacao.TextColor = Color.FromHex("#bdbdbd");
            }                

            if (!string.IsNullOrWhiteSpace(imovel.Gleba))
            {
                TxtGleba.Text = "Gleba: " + imovel.Gleba;
            }
            else
            {
                TxtGleba.Text = "Gleba: " + "";
                TxtGleba.TextColor = Color.FromHex("#bdbdbd");
            }

            // Setor drives both the price caption here and which conditions frame is shown below.
            // The match is exact and case-sensitive, so only the text LOCAÇÃO counts as rental;
            // any other value, including other spellings, is treated as sale.
            if (imovel.Setor.ToString() == "LOCAÇÃO")
            {
                // The custom format groups thousands and always shows two decimals, using the
                // current culture's separators. For example, 1234567.5 becomes 1,234,567.50 under
                // en-US and 1.234.567,50 under pt-BR, and 0 becomes 0.00.
                TxtValorSemTaxas.Text = "Valor Aluguél: R$ " + imovel.ValorSemTaxas.ToString("###,###,##0.00");
            }
            else
            {
                TxtValorSemTaxas.Text = "Valor Venda: R$ " + imovel.ValorSemTaxas.ToString("###,###,##0.00");
            }
 
            TxtSetor.Text = "Setor: " + imovel.Setor;
            TxtTipo.Text = "Tipo: " + imovel.Tipo;
            TxtSubTipo.Text = "Sub-Tipo: " + imovel.SubTipo;
            TxtCategoria.Text = "Categoria: " + imovel.Categoria;
            // The condominium fee and IPTU are always formatted and never given the empty-field
            // color, so a zero shows as R$ 0.00 in the normal color.
            TxtValorCondominio.Text = "Condomínio: R$ " + imovel.ValorCondominio.ToString("###,###,##0.00");
            TxtValorIptu.Text = "IPTU: R$ " + imovel.ValorIptu.ToString("###,###,##0.00");

            // A null description becomes an empty string rather than null Text.
            TxtDescricaoImovel.Text = imovel.DescricaoImovel ?? "";

            // Room counts use plain ToString, so a zero count is shown as 0 with no special
            // styling.
            TxtNumeroQuartos.Text = "Quarto(s): " + imovel.NumeroQuartos.ToString();
            TxtSuites.Text = "Suite(s): " + imovel.NumeroSuites.ToString();
            TxtSalas.Text = "Sala(s): " + imovel.NumeroSalas.ToString();
            TxtBanheiros.Text = "Banheiro(s): " + imovel.NumeroBanheiros.ToString();
            TxtVarandas.Text = "Varanda(s): " + imovel.NumeroVarandas.ToString();

            if (!string.IsNullOrWhiteSpace(imovel.Andar))
            {
                TxtAndar.Text = "Andar: " + imovel.Andar;
            }
            else
            {
                TxtAndar.Text = "Andar: " + "";
                TxtAndar.TextColor = Color.FromHex("#bdbdbd");
            }                

            // The area uses plain ToString with no fixed decimals, so 85.5 shows as 85.5 with the
            // culture's decimal separator.
            TxtMetragem.Text = "Metragem (m²): " + imovel.area_total.ToString();

            if (imovel.Setor.ToString() == "LOCAÇÃO")
            {
                // Exactly one of the two conditions frames is visible, chosen by the same Setor
                // test used for the price caption.
                fraCondicoesLocacao.IsVisible = true;
                fraCondicoesVenda.IsVisible = false;
            }
            else
            {
                fraCondicoesLocacao.IsVisible = false;
                fraCondicoesVenda.IsVisible = true;
            }

            if (!string.IsNullOrWhiteSpace(imovel.ObservacoesCondicoesVenda))
            {
                TxtObservacoesCondicoesVenda.Text = "Obs.para Venda: " + imovel.ObservacoesCondicoesVenda;
            }
            else
            {
                TxtObservacoesCondicoesVenda.Text = "Obs.para Venda: " + "";
                TxtObservacoesCondicoesVenda.TextColor = Color.FromHex("#bdbdbd");
            }

            // Numeric debt fields test for a value above zero rather than for null. Zero or a
            // negative amount writes the fixed R$ 0.00 text and takes the empty-field color, so a
            // negative value is not displayed.
            if (imovel.saldo_divida > 0)
            {
                TxtSaldoDivida.Text = "Saldo Dívida: R$ " + imovel.saldo_divida.ToString("###,###,##0.00");
            }
            else
            {
                TxtSaldoDivida.Text = "Saldo Dívida: R$ 0.00";
                TxtSaldoDivida.TextColor = Color.FromHex("#bdbdbd");
            }

            if (imovel.valor_mensal_divida > 0)
            {
                TxtValorMensalDivida.Text = "Valor Mensal Dívida: R$ " + imovel.valor_mensal_divida.ToString("###,###,##0.00");
            }
            else
            {
                TxtValorMensalDivida.Text = "Valor Mensal Dívida: R$ 0.00";
                TxtValorMensalDivida.TextColor = Color.FromHex("#bdbdbd");
            }

            if (imovel.qtd_parcelas_restantes_divida > 0)
            {
                TxtParcelasRestantes.Text = "Parcelas Restantes: " + imovel.qtd_parcelas_restantes_divida.ToString();
            }
            else
            {
                TxtParcelasRestantes.Text = "Parcelas Restantes: 0";
                TxtParcelasRestantes.TextColor = Color.FromHex("#bdbdbd");
            }

            // Converting to string first sends a null value into the else branch as an empty
            // string. A present value is shown as a two-digit day, two-digit month and four-digit
            // year, with the current culture's date separator in place of the slashes.
            if (!string.IsNullOrWhiteSpace(Convert.ToString(imovel.ultima_parcela_divida)))
            {
                TxtUltimaParcela.Text = "Data Última Parcela: " + string.Format("{0:dd/MM/yyyy}", imovel.ultima_parcela_divida);
            }
            else
            {
                TxtUltimaParcela.Text = "Data Última Parcela: " + "";
                TxtUltimaParcela.TextColor = Color.FromHex("#bdbdbd");
            }

            if (!string.IsNullOrWhiteSpace(imovel.obs_condicoes_locacao))
            {
                TxtObservacoesCondicoesLocacao.Text = "Obs.para Locação: " + imovel.obs_condicoes_locacao;
            }
            else
            {
                TxtObservacoesCondicoesLocacao.Text = "Obs.para Locação: " + "";
                TxtObservacoesCondicoesLocacao.TextColor = Color.FromHex("#bdbdbd");
            }

            if (!string.IsNullOrWhiteSpace(imovel.NomeCondominio))
            {
                TxtNomeCondominio.Text = "Nome Condomínio: " + imovel.NomeCondominio;
            }
            else
            {
                TxtNomeCondominio.Text = "Nome Condomínio: " + "";
                TxtNomeCondominio.TextColor = Color.FromHex("#bdbdbd");
            }
            
            if (!string.IsNullOrWhiteSpace(imovel.NomeEdificio))
            {
                TxtNomeEdificio.Text = "Nome Edifício: " + imovel.NomeEdificio;
            }
            else
            {
                TxtNomeEdificio.Text = "Nome Edifício: " + "";
                TxtNomeEdificio.TextColor = Color.FromHex("#bdbdbd");
            }
            
            if (!string.IsNullOrWhiteSpace(imovel.ContatoCondominio))
            {
                TxtContato.Text = "Contato: " + imovel.ContatoCondominio;
            } 
            else
            {
                TxtContato.Text = "Contato: ";
                TxtContato.TextColor = Color.FromHex("#bdbdbd");
            }

            if (!string.IsNullOrWhiteSpace(imovel.Proprietario))
            {
                TxtNomeProprietario.Text = "Nome Proprietário: " + imovel.Proprietario;
            }
            else
            {
                TxtNomeProprietario.Text = "Nome Proprietário: " + "";
                TxtNomeProprietario.TextColor = Color.FromHex("#bdbdbd");
            }

            if (!string.IsNullOrWhiteSpace(imovel.ProprietarioTelefoneResidencial))
            {
                TxtProprietarioTelefoneResidencial.Text = "Tel.Residêncial: " + imovel.ProprietarioTelefoneResidencial;
            }
            else
            {
                TxtProprietarioTelefoneResidencial.Text = "Tel.Residêncial: " + "";
                TxtProprietarioTelefoneResidencial.TextColor = Color.FromHex("#bdbdbd");
            }

            if (!string.IsNullOrWhiteSpace(imovel.ProprietarioTelefoneCelular))
            {
                TxtProprietarioTelefoneCelular.Text = "Tel.Celular: " + imovel.ProprietarioTelefoneCelular;
            }
            else
            {
                TxtProprietarioTelefoneCelular.Text = "Tel.Celular: " + "";
                TxtProprietarioTelefoneCelular.TextColor = Color.FromHex("#bdbdbd");
            }

            if (!string.IsNullOrWhiteSpace(imovel.ProprietarioTelefoneComercial))
            {
                TxtProprietarioTelefoneComercial.Text = "Tel.Comercial: " + imovel.ProprietarioTelefoneComercial;
            }
            else
            {
                TxtProprietarioTelefoneComercial.Text = "Tel.Comercial: " + "";
                TxtProprietarioTelefoneComercial.TextColor = Color.FromHex("#bdbdbd");
            }

            // Unlike the other labels, the email label shows only the address, with no caption in
            // front.
            if (!string.IsNullOrWhiteSpace(imovel.ProprietarioEmail))
            {
                TxtProprietarioEmail.Text = imovel.ProprietarioEmail ?? "";
            }
            else
            {
                TxtProprietarioEmail.Text = "";
                TxtProprietarioEmail.TextColor = Color.FromHex("#bdbdbd");
            }

            // The four opcionista labels are handled independently, so any of them can be empty
            // while the others are filled.
            if (!string.IsNullOrWhiteSpace(imovel.opcionista1))
            {
                TxtOpcionista1.Text = "Opcionista 1: " + imovel.opcionista1;
            }
            else
            {
                TxtOpcionista1.Text = "Opcionista 1: ";
                TxtOpcionista1.TextColor = Color.FromHex("#bdbdbd");
            }

            if (!string.IsNullOrWhiteSpace(imovel.opcionista2))
            {
                TxtOpcionista2.Text = "Opcionista 2: " + imovel.opcionista2;
            }
            else
            {
                TxtOpcionista2.Text = "Opcionista 2: ";
                TxtOpcionista2.TextColor = Color.FromHex("#bdbdbd");
            }

            if (!string.IsNullOrWhiteSpace(imovel.opcionista3))
            {
                TxtOpcionista3.Text = "Opcionista 3: " + imovel.opcionista3;
            }
            else
            {
                TxtOpcionista3.Text = "Opcionista 3: ";
                TxtOpcionista3.TextColor = Color.FromHex("#bdbdbd");
            }

            if (!string.IsNullOrWhiteSpace(imovel.opcionista4))
            {
                TxtOpcionista4.Text = "Opcionista 4: " + imovel.opcionista4;
            }
            else
            {
                TxtOpcionista4.Text = "Opcionista 4: ";
                TxtOpcionista4.TextColor = Color.FromHex("#bdbdbd");
            }

            // Photo loading is not awaited, so this method returns while the request is still
            // running. The labels are already filled at that point, and the page title changes
            // only when the photos arrive.
            LoadListagemFotos();
                
        }

        public async void LoadListagemFotos()
        {
            string varWhereF = "";
            varWhereF = "tbFOT.excluido='N'";
            varWhereF = varWhereF + " AND tbFOT.codigo_imovel=@codigo";

            string varSqlFoto = "";
            // Posicao and selecionar come back as the constants 0 and 'N' for every row. The
            // display position is assigned on the client after deserialising.
            varSqlFoto = "SELECT 0 as Posicao,'N' as selecionar, tbFOT.id_foto as IdFoto,tbFOT.codigo_imovel as CodigoImovel,tbFOT.nome_foto as NomeFoto,tbFOT.Status,tbFOT.titulo_grupo as TituloGrupo";
            varSqlFoto = varSqlFoto + ",CONCAT(@url,tbFOT.nome_foto) as UrlFoto";
            varSqlFoto = varSqlFoto + " FROM `foto_imoveis` tbFOT ";
            varSqlFoto = varSqlFoto + " WHERE " + varWhereF;
            varSqlFoto = varSqlFoto + " ORDER BY tbFOT.ordem;";

            //array para passar pela url   
            var dictionary = new List<KeyValuePair<string, string>>();
            // The page's Host, User, Database and Pass values travel with the query as form
            // fields. Each null is replaced by an empty string, so FormUrlEncodedContent never
            // receives a null value.
            dictionary.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
            dictionary.Add(new KeyValuePair<string, string>("User", User ?? ""));
            dictionary.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
            dictionary.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
            dictionary.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
            dictionary.Add(new KeyValuePair<string, string>("Query", varSqlFoto));
            // Parametros is a JSON object such as {"codigo":"123","url":…}, whose keys match
            // @codigo and @url in the SQL. The property code is sent as a string through
            // Convert.ToString.
            dictionary.Add(new KeyValuePair<string, string>("Parametros", JsonConvert.SerializeObject(new Dictionary<string, object> { { "codigo", Convert.ToString(imovel.Codigo) }, { "url", FotosLaudosDiretorioURL } })));

            try
            {
                //montagem do ws            
                using HttpClient client = new HttpClient();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                //envia os valores por aqui 
                var content = new FormUrlEncodedContent(dictionary);
                //CONSULTAS
                using HttpResponseMessage Res = await client.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", content);

                //caso retorne com sucesso
                if (Res.IsSuccessStatusCode)
                {
                    //Sucesso Capturando a lista de dados
                    var varJsonPega = Res.Content.ReadAsStringAsync().Result;
                    // An empty JSON array yields an empty collection and an empty list on screen.
                    // A JSON null leaves the field null, so the loop below throws and the catch
                    // shows the error.
                    itenslistagemfotos = JsonConvert.DeserializeObject<ObservableCollection<ImovelFoto>>(varJsonPega);

                    int ContadorNumeroMaxItens = 0;

                    // Numbers the photos in the order the server returned them, which is the ordem
                    // order. With three rows, their PosicaoFoto values become 1, 2 and 3.
                    foreach (var item in itenslistagemfotos)
                    {
                        ContadorNumeroMaxItens = ContadorNumeroMaxItens + 1;

                        item.PosicaoFoto = ContadorNumeroMaxItens;
                    }

                    // The title changes only on success, so a failed load keeps whatever title the
                    // page already had.
                    carListaFotos.ItemsSource = itenslistagemfotos;

                    this.Title = "Detalhes Ref.: " + imovel.Codigo;
                }
                else
                {
                    // For a non-success status, the raw response body is shown as the alert text.
                    await DisplayAlert("PROBLEMA COM WEBSERVICE", await Res.Content.ReadAsStringAsync(), "OK");
                }
            }
            catch (Exception ex)
            {
                // Network errors, JSON errors and a null result all end here with only the
                // exception message shown. If deserialising threw, itenslistagemfotos keeps its
                // previous value.
                await DisplayAlert("Falhou !!!", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Opens the photo page with the collection stored by LoadListagemFotos. If that load has
        /// not finished or has failed, ImovelFotos receives whatever itenslistagemfotos holds at
        /// that moment. The push is not awaited.
        /// </summary>
        private void MostraFotosImovel(object sender, EventArgs e)
        {
            ImovelFotos paginaFotos = new ImovelFotos(itenslistagemfotos);
            Navigation.PushAsync(paginaFotos);

        }

        /// <summary>
        /// Shows a modal WhatsApp composer and returns a task that completes only when a button is
        /// pressed. The result is OK after WhatsApp was opened, CANCELAR after cancel, or the
        /// exception message if opening WhatsApp threw. FuncaoTelefoneAposClick relies on exactly
        /// these strings and treats any other text as an error.
        /// </summary>
        static Task<string> InputBox(INavigation navigation, string VarTelefone)
        {
            // wait in this proc until user did input  
            var tcs = new TaskCompletionSource<string>();
            Label lblTitulo = new Label { Text = "WHATSAPP" };
            lblTitulo.HorizontalOptions = LayoutOptions.Center;
            lblTitulo.FontAttributes = FontAttributes.Bold;

            // The phone field is prefilled with the given number, with null becoming empty, and
            // the user can still edit it.
            Entry txtInputTelefone = new Entry { Text = VarTelefone ?? "" };
            txtInputTelefone.Placeholder = "Número Telefone (ex. 990009999)";
            txtInputTelefone.Keyboard = Keyboard.Telephone;

            Label lblInputTexto = new Label { Text = "Texto a ser enviado:" };
            Editor txtInputTexto = new Editor() { Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter | KeyboardFlags.Suggestions) };
            txtInputTexto.HeightRequest = 180;
            txtInputTexto.BackgroundColor = Color.Black;
            txtInputTexto.TextColor = Color.White;
            txtInputTexto.FontSize = 12;
            txtInputTexto.FontFamily = "Arial";
            // The message editor starts out holding a single newline.
            txtInputTexto.Text = "\n";

            Button btnAdd = new Button { HorizontalOptions = LayoutOptions.StartAndExpand };
            btnAdd.Text = "OK";
            btnAdd.WidthRequest = 100;
            btnAdd.BackgroundColor = Color.FromRgb(.8d, .8d, .8d);

            btnAdd.Clicked += new EventHandler(async (s, e) =>
            {
                string result = "OK";
                string varBodyWhatsApp = txtInputTexto.Text;

                // Strips dashes, parentheses, dots and spaces, so (21) 99000-9999 becomes
                // 21990009999. Other characters, such as letters or a leading +, are kept.
                string varTelWhatSapp = txtInputTelefone.Text.Replace("-", "");
                varTelWhatSapp = varTelWhatSapp.Replace("(", "");
                varTelWhatSapp = varTelWhatSapp.Replace(")", "");
                varTelWhatSapp = varTelWhatSapp.Replace(".", "");
                varTelWhatSapp = varTelWhatSapp.Replace(" ", "");

                //valida se colocou o ddd se nao for 9 digitos tambem inclui ddd do rio no caso 21
                if (varTelWhatSapp.Trim().Length > 0)
                {
                    // Traced through: 990009999 has 9 digits, so it becomes +5521990009999.
                    // 21990009999 has 11 digits, so it takes only +55 and also ends up as
                    // +5521990009999. An empty number gets no prefix at all.
                    if (varTelWhatSapp.Trim().Length > 0 && varTelWhatSapp.Trim().Length <= 9)
                    {
                        varTelWhatSapp = "+5521" + varTelWhatSapp;
                    }
                    else
                    {
                        varTelWhatSapp = "+55" + varTelWhatSapp;
                    }
                }

                // Only the WhatsApp call is guarded. Its exception message replaces OK as the
                // result, and a null message becomes an empty string, which the caller also treats
                // as an error.
                try
                {
                    //abre chat no whats app...
                    Xamarin.Forms.OpenWhatsApp.Chat.Open(varTelWhatSapp, varBodyWhatsApp);
                }
                catch (Exception e1)
                {
                    result = e1.Message ?? "";
                }

                // The modal is removed before the task completes, so the caller resumes with the
                // page already gone. TrySetResult ignores an attempt to complete an already
                // completed task instead of throwing.
                await navigation.PopModalAsync();
                tcs.TrySetResult(result);
            });

            Button btnCancel = new Button { HorizontalOptions = LayoutOptions.EndAndExpand };
            btnCancel.Text = "Cancelar";
            btnCancel.WidthRequest = 100;
            btnCancel.BackgroundColor = Color.FromRgb(.8d, .8d, .8d);

            // Cancel pops the modal and completes with CANCELAR, which the caller treats as a
            // quiet exit with no status prompt.
            btnCancel.Clicked += new EventHandler(async (s, e) =>
            {
                await navigation.PopModalAsync();
                tcs.TrySetResult("CANCELAR");
            });

            StackLayout btns = new StackLayout { Orientation = StackOrientation.Horizontal };
            btns.Children.Add(btnAdd);
            btns.Children.Add(btnCancel);

            StackLayout main = new StackLayout { Padding = new Thickness(0, 20, 0, 0), VerticalOptions = LayoutOptions.StartAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, Orientation = StackOrientation.Vertical };
            main.Children.Add(lblTitulo);
            main.Children.Add(txtInputTelefone);
            main.Children.Add(lblInputTexto);
            main.Children.Add(txtInputTexto);
            main.Children.Add(btns);

            ContentPage paginaWhatsApp = new ContentPage
            {
                Content = main
            };

            // The push is not awaited; the method asks for focus on the phone field and returns
            // the pending task straight away.
            navigation.PushModalAsync(paginaWhatsApp);
            txtInputTelefone.Focus();

            // wait for user input...  
            return tcs.Task;

        }

        private async void GravaAtualizacaoImovel(Imovel ImovelSelecionado, string StatusImovel)
        {            
            //dispara como se fosse um flag no sistema para que o atendente verifique as alteraçoes...
            string varData;
            // Uses the device's local clock. In a custom format, the / and : stand for the current
            // culture's date and time separators, so the text is year, month, day, then 24-hour
            // hours, minutes and seconds.
            varData = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

            string varSqlAtualizaImovel = "";
            varSqlAtualizaImovel = "UPDATE `imoveis_venda` SET `data_atualizacao`='" + varData + "'";
            varSqlAtualizaImovel = varSqlAtualizaImovel + ", Operacao=@status";
            varSqlAtualizaImovel = varSqlAtualizaImovel + ", atualizado_por=@usuario";
            varSqlAtualizaImovel = varSqlAtualizaImovel + " WHERE id = " + ImovelSelecionado.Id.ToString();

            WebServiceWill FuncaoWebService = new WebServiceWill();
            string varSalvaWS = await FuncaoWebService.InsertUpdateDeleteWebService(varSqlAtualizaImovel, new Dictionary<string, object> { { "status", StatusImovel }, { "usuario", NomeUsuario } });

            //avalia retorno de sucesso do serviço
            try
            {
                // The reply is expected to be a JSON array. Text that cannot be parsed throws into
                // the catch, while an empty array counts as no change and shows nothing.
                RetornoInsertUpdateDelete[] ListaRetornarRespostaInsUpd = JsonConvert.DeserializeObject<RetornoInsertUpdateDelete[]>(varSalvaWS);

                if (ListaRetornarRespostaInsUpd.Length > 0)
                {
                    //loga insert update delete
                    await FuncaoWebService.FuncaoGravaHistoricoAlteracoes("A", "imoveis_venda", ImovelSelecionado.Id, "ATUALIZAÇÃO DO IMÓVEL FEITA ATRAVÉS DO APLICATIVO MÓVEL - STATUS ANTERIOR: " + ImovelSelecionado.Operacao);
                    // Operacao is overwritten only after the history call, because that call
                    // records the previous value in its message; swapping the two lines would log
                    // the new status as the old one.
                    ImovelSelecionado.Operacao = StatusImovel;
                }
            }
            catch (Exception ex)
            {
                // The alert shows the raw service reply, not the exception message.
                await DisplayAlert("PROBLEMA COM WEBSERVICE", varSalvaWS, "OK");
            }

        }     

        /// <summary>
        /// Always uses the owner's mobile number, with null becoming empty, and offers WHATSAPP,
        /// SMS and LIGAR. The chosen label, or CANCELA, is passed on unchanged to
        /// FuncaoTelefoneAposClick, which is not awaited.
        /// </summary>
        private async void ClickTelefone2(object sender, EventArgs e)
        {
            var varTelefone = imovel.ProprietarioTelefoneCelular ?? "";

            var action = await this.DisplayActionSheet("O que deseja fazer com número: " + varTelefone, "CANCELA", null, "WHATSAPP", "SMS", "LIGAR");

            //chama a função que verifica o que foi clicado e executa o evento solicitado.
            FuncaoTelefoneAposClick(varTelefone, action);

        }

        /// <summary>
        /// Runs the chosen contact action for vartelefone and then asks which status the property
        /// is now in. Whether rental or sale choices are offered depends on an exact Setor match
        /// with LOCAÇÃO. The labels map to stored values: for example, Disponível p/LOCAÇÃO is
        /// upper-cased to DISPONÍVEL P/LOCAÇÃO and saved as P/ALUGUEL, and Fora de Aluguel is saved
        /// as FORA DE LOCAÇÃO. Choosing CANCELA or answering NÃO saves nothing.
        /// </summary>
        private async void FuncaoTelefoneAposClick(string vartelefone, string actionSheet)
        {
            var varStatusImovel = "";

            switch (actionSheet)
            {
                case "WHATSAPP":
                    //chama envio de WHATSAPP com digitação na caixa de texto
                    var result = await InputBox(Navigation, vartelefone);                    

                    // Any result other than the two fixed strings is an exception message from
                    // InputBox, so the status prompt is skipped.
                    if (result != "OK" && result != "CANCELAR")
                    {
                        await DisplayAlert("Erro ao tentar abrir WHATSAPP", result, "OK");

                        return;
                    }

                    // Only a successful WhatsApp open leads to the status prompt. CANCELAR matches
                    // neither branch and goes straight to the break.
                    if (result == "OK" && imovel.Setor == "LOCAÇÃO")
                    {
                        varStatusImovel = await this.DisplayActionSheet("Após confirmar com o responsável o imóvel se encontra ?", "CANCELA", null, "Disponível p/LOCAÇÃO", "Alugado", "Fora de Aluguel", "Suspenso");

                        if (varStatusImovel != "CANCELA")
                        {
                            var confirmado = await DisplayAlert("Confirma?", "Atualização do IMÓVEL " + imovel.Codigo + " com STATUS: " + varStatusImovel.ToUpper(), "SIM", "NÃO");

                            if (confirmado)
                            {
                                // The comparisons use upper-cased labels so they match the sheet's
                                // mixed-case buttons. Upper-casing follows the current culture and
                                // turns í into Í and ç into Ç.
                                if (varStatusImovel.ToUpper() == "DISPONÍVEL P/LOCAÇÃO")
                                {
                                    // GravaAtualizacaoImovel is not awaited, so this handler
                                    // finishes before the save completes.
                                    GravaAtualizacaoImovel(imovel, "P/ALUGUEL");
                                }
                                else if (varStatusImovel.ToUpper() == "ALUGADO")
                                {
                                    GravaAtualizacaoImovel(imovel, "ALUGADO");
                                }
                                else if (varStatusImovel.ToUpper() == "FORA DE ALUGUEL")
                                {
                                    GravaAtualizacaoImovel(imovel, "FORA DE LOCAÇÃO");
                                }
                                else if (varStatusImovel.ToUpper() == "SUSPENSO")
                                {
                                    GravaAtualizacaoImovel(imovel, "SUSPENSO");
                                }
                            }
                        }
                    }
                    else if (result == "OK" && imovel.Setor != "LOCAÇÃO")
                    {
                        // The sale branch mirrors the rental one with its own labels. Disponível
                        // p/VENDA is saved as P/VENDA, while Vendido and Fora de Venda are saved
                        // as their upper-cased text.
                        varStatusImovel = await this.DisplayActionSheet("Após confirmar com o responsável o imóvel se encontra ?", "CANCELA", null, "Disponível p/VENDA", "Vendido", "Fora de Venda", "Suspenso");

                        if (varStatusImovel != "CANCELA")
                        {
                            var confirmado = await DisplayAlert("Confirma?", "Atualização do IMÓVEL " + imovel.Codigo + " com STATUS: " + varStatusImovel.ToUpper(), "SIM", "NÃO");

                            if (confirmado)
                            {
                                if (varStatusImovel.ToUpper() == "DISPONÍVEL P/VENDA")
                                {
                                    GravaAtualizacaoImovel(imovel, "P/VENDA");
                                }
                                else if (varStatusImovel.ToUpper() == "VENDIDO")
                                {
                                    GravaAtualizacaoImovel(imovel, "VENDIDO");
                                }
                                else if (varStatusImovel.ToUpper() == "FORA DE VENDA")
                                {
                                    GravaAtualizacaoImovel(imovel, "FORA DE VENDA");
                                }
                                else if (varStatusImovel.ToUpper() == "SUSPENSO")
                                {
                                    GravaAtualizacaoImovel(imovel, "SUSPENSO");
                                }
                            }
                        }
                    }

                    break;
                // SMS and LIGAR ask for the status no matter how the message or call went. The SMS
                // step is not awaited, so the status sheet can appear while the SMS composer is
                // still opening.
                case "SMS":
                    //chama função para mandar sms
                    FuncaoPreparaEnvioSMS(vartelefone);
                    
                    if (imovel.Setor == "LOCAÇÃO")
                    {
                        varStatusImovel = await this.DisplayActionSheet("Após confirmar com o responsável o imóvel se encontra ?", "CANCELA", null, "Disponível p/LOCAÇÃO", "Alugado", "Fora de Aluguel", "Suspenso");

                        if (varStatusImovel != "CANCELA")
                        {
                            var confirmado = await DisplayAlert("Confirma?", "Atualização do IMÓVEL " + imovel.Codigo + " com STATUS: " + varStatusImovel.ToUpper(), "SIM", "NÃO");

                            if (confirmado)
                            {
                                if (varStatusImovel.ToUpper() == "DISPONÍVEL P/LOCAÇÃO")
                                {
                                    GravaAtualizacaoImovel(imovel, "P/ALUGUEL");
                                }
                                else if (varStatusImovel.ToUpper() == "ALUGADO")
                                {
                                    GravaAtualizacaoImovel(imovel, "ALUGADO");
                                }
                                else if (varStatusImovel.ToUpper() == "FORA DE ALUGUEL")
                                {
                                    GravaAtualizacaoImovel(imovel, "FORA DE LOCAÇÃO");
                                }
                                else if (varStatusImovel.ToUpper() == "SUSPENSO")
                                {
                                    GravaAtualizacaoImovel(imovel, "SUSPENSO");
                                }
                            }
                        }
                        
                    }
                    else
                    {
                        varStatusImovel = await this.DisplayActionSheet("Após confirmar com o responsável o imóvel se encontra ?", "CANCELA", null, "Disponível p/VENDA", "Vendido", "Fora de Venda", "Suspenso");

                        if (varStatusImovel != "CANCELA")
                        {
                            var confirmado = await DisplayAlert("Confirma?", "Atualização do IMÓVEL " + imovel.Codigo + " com STATUS: " + varStatusImovel.ToUpper(), "SIM", "NÃO");

                            if (confirmado)
                            {
                                if (varStatusImovel.ToUpper() == "DISPONÍVEL P/VENDA")
                                {
                                    GravaAtualizacaoImovel(imovel, "P/VENDA");
                                }
                                else if (varStatusImovel.ToUpper() == "VENDIDO")
                                {
                                    GravaAtualizacaoImovel(imovel, "VENDIDO");
                                }
                                else if (varStatusImovel.ToUpper() == "FORA DE VENDA")
                                {
                                    GravaAtualizacaoImovel(imovel, "FORA DE VENDA");
                                }
                                else if (varStatusImovel.ToUpper() == "SUSPENSO")
                                {
                                    GravaAtualizacaoImovel(imovel, "SUSPENSO");
                                }
                            }
                        }

                    }

                    break;

                case "LIGAR":
                    // The dialer gets the number as stored, without the +55 prefixing done for
                    // WhatsApp.
                    PhoneDialer.Open(vartelefone ?? "");

                    // As with SMS, the status sheet follows immediately after the call is
                    // requested.
                    if (imovel.Setor == "LOCAÇÃO")
                    {
                        varStatusImovel = await this.DisplayActionSheet("Após confirmar com o responsável o imóvel se encontra ?", "CANCELA", null, "Disponível p/LOCAÇÃO", "Alugado", "Fora de Aluguel", "Suspenso");

                        if (varStatusImovel != "CANCELA")
                        {
                            var confirmado = await DisplayAlert("Confirma?", "Atualização do IMÓVEL " + imovel.Codigo + " com STATUS: " + varStatusImovel.ToUpper(), "SIM", "NÃO");

                            if (confirmado)
                            {
                                if (varStatusImovel.ToUpper() == "DISPONÍVEL P/LOCAÇÃO")
                                {
                                    GravaAtualizacaoImovel(imovel, "P/ALUGUEL");
                                }
                                else if (varStatusImovel.ToUpper() == "ALUGADO")
                                {
                                    GravaAtualizacaoImovel(imovel, "ALUGADO");
                                }
                                else if (varStatusImovel.ToUpper() == "FORA DE ALUGUEL")
                                {
                                    GravaAtualizacaoImovel(imovel, "FORA DE LOCAÇÃO");
                                }
                                else if (varStatusImovel.ToUpper() == "SUSPENSO")
                                {
                                    GravaAtualizacaoImovel(imovel, "SUSPENSO");
                                }
                            }
                        }
                    }
                    else
                    {
                        varStatusImovel = await this.DisplayActionSheet("Após confirmar com o responsável o imóvel se encontra ?", "CANCELA", null, "Disponível p/VENDA", "Vendido", "Fora de Venda", "Suspenso");

                        if (varStatusImovel != "CANCELA")
                        {
                            var confirmado = await DisplayAlert("Confirma?", "Atualização do IMÓVEL " + imovel.Codigo + " com STATUS: " + varStatusImovel.ToUpper(), "SIM", "NÃO");

                            if (confirmado)
                            {
                                if (varStatusImovel.ToUpper() == "DISPONÍVEL P/VENDA")
                                {
                                    GravaAtualizacaoImovel(imovel, "P/VENDA");
                                }
                                else if (varStatusImovel.ToUpper() == "VENDIDO")
                                {
                                    GravaAtualizacaoImovel(imovel, "VENDIDO");
                                }
                                else if (varStatusImovel.ToUpper() == "FORA DE VENDA")
                                {
                                    GravaAtualizacaoImovel(imovel, "FORA DE VENDA");
                                }
                                else if (varStatusImovel.ToUpper() == "SUSPENSO")
                                {
                                    GravaAtualizacaoImovel(imovel, "SUSPENSO");
                                }
                            }
                        }
                    }

                    break;

                // Any other value, including CANCELA from the first sheet, does nothing.
                default: break;
            }           

        }

        /// <summary>
        /// Opens the mail composer addressed only to the owner's email, with an empty subject and
        /// body. A null email becomes an empty string and is still passed as the single recipient.
        /// </summary>
        private async void ClickEmail(object sender, EventArgs e)
        {
            var varEmail = imovel.ProprietarioEmail ?? "";

            var varListhEmail = new List<string> { varEmail };

            await SendEmail("", "", varListhEmail);

        }

        /// <summary>
        /// Builds a message and hands it to Xamarin.Essentials Email.ComposeAsync, which opens the
        /// device's mail composer. A device without mail support gets a specific alert with the
        /// exception text appended, and any other failure shows just its message, so failures are
        /// reported by alert rather than rethrown.
        /// </summary>
        public async Task SendEmail(string titulo, string corpo, List<string> emails)
        {
            try
            {
                var message = new EmailMessage
                {
                    Subject = titulo,
                    Body = corpo,
                    To = emails,
                };

                //envia email
                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException fbsEx)
            {
                // Email is not supported on this device
                await DisplayAlert("Falhou !!!", "O envio de E-mail não é suportado neste dispositivo." + fbsEx.Message, "OK");
            }
            catch (Exception ex)
            {
                // Some other exception occurred
                await DisplayAlert("Falhou !!!", ex.Message, "OK");
            }

        }


        /// <summary>
        /// Forwards the number, with null becoming empty, to EnviaSms along with an empty first
        /// argument. Because this method is async void, its caller carries on without waiting.
        /// </summary>
        private async void FuncaoPreparaEnvioSMS(string numerotelefone)
        {
            #region SMS
                        
            await EnviaSms("", numerotelefone ?? "");

            #endregion

        }

    }
}
