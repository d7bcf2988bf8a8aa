/*
 * Loads per-sender totals of attendances, split by contact method, from a remote web service, and
 * handles the page's filter popup, tab buttons, menu actions and SMS composing.
 * LoadDataAtendimentosPorRecepcionista builds a SQL filter from the filter controls into the
 * shared field ProcuraFiltroAtendimentosPadrao, overwriting it on each run. It wraps that filter
 * in an aggregate query and posts it with connection fields and ParametrosFiltro values to
 * ConsultasGenericas.php. It then groups the returned rows by Corretor for
 * lstAtendimentoPorRecepcionista. OnClickOkFiltro reruns this loader together with four others,
 * and each tab handler highlights one button and shows the frame that matches it.
 */
using ImoCorretor.Classes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.OpenWhatsApp;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class TotaisPorAtendimento : PaginaAtendimentos
    {
        /// <summary>
        /// Queries only when the device reports Internet access; otherwise it shows an alert and
        /// leaves the list as it was. The result is one list group per tbMSG.De value, with one row
        /// per contact method.
        /// </summary>
        public async void LoadDataAtendimentosPorRecepcionista()
        {
            // "S" runs the query and "N" skips it; the switch below branches on this flag.
            string FazConsulta = "S";
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                FazConsulta = "N";
                await DisplayAlert("INTERNET OFFLINE", "VOCÊ ESTÁ SEM CONEXÃO COM A INTERNET!, NÃO SERÁ EFETUADO O FILTRO DE DADOS.", "OK");
            }
            switch (FazConsulta)
            {
                case "S":
                    // Hides the menu, filter and list and shows the loading overlay while the
                    // request runs; both the success and the exception paths restore them.
                    popupMenu1.IsVisible = false;
                    popupFiltroView.IsVisible = false;
                    popUpLista.IsVisible = false;
                    activityIndicator.IsRunning = true;
                    popupLoadingView.IsVisible = true;

                    string VarDataInicial = txtDataIncial.Date.Year.ToString() + "-" + txtDataIncial.Date.Month.ToString() + "-" + txtDataIncial.Date.Day.ToString();
                    string VarDataFinal = txtDataFinal.Date.Year.ToString() + "-" + txtDataFinal.Date.Month.ToString() + "-" + txtDataFinal.Date.Day.ToString();
                    ProcuraFiltroAtendimentosPadrao = "tbMSG.`status`<>'EXCLUIDO'";
                    if (CorretorSelecionadoNoFiltro != "<TODOS>")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Para`=@corretor";
                    }

                    if (VarEquipe != "<TODOS>")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbUSU.`Equipe`=@equipe";
                    }

                    string TelefonePesquisa = TxtFiltroTelefone.Text.Trim();
                    if (TelefonePesquisa != "")
                    {
                        // The phone text matches as a substring in any of the three phone columns.
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND (tbMSG.`Telefone para Retorno` LIKE CONCAT('%', @telefone, '%') OR tbMSG.`telefone_retorno2` LIKE CONCAT('%', @telefone, '%') OR tbMSG.`telefone_retorno3` LIKE CONCAT('%', @telefone, '%')) ";
                    }

                    if (TxtFiltroNomeCliente.Text.ToString() != "")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Nome Cliente` LIKE CONCAT('%', @nome, '%')";
                    }

                    // The sector and date-range clauses are always applied, unlike the optional
                    // filters above.
                    ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.SETOR =@setor";
                    ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Data e Hora do Envio` BETWEEN '" + VarDataInicial + " 00:00:00' AND '" + VarDataFinal + " 23:59:59'";

                    // A non-empty id replaces the whole clause: only the status, the id and the
                    // optional broker remain, so dates, team, phone, name and sector are dropped.
                    // Text that does not parse leaves IdFiltro at 0, e.g. "abc" gives "tbMSG.id =
                    // 0".
                    if (TxtFiltroId.Text.Trim() != "")
                    {
                        long IdFiltro;
                        long.TryParse(TxtFiltroId.Text.Trim(), out IdFiltro);
                        ProcuraFiltroAtendimentosPadrao = "tbMSG.`status`<>'EXCLUIDO' AND tbMSG.id = " + IdFiltro.ToString();
                        if (CorretorSelecionadoNoFiltro != "<TODOS>")
                        {
                            ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Para`=@corretor";
                        }
                    }

                    // Copies the filter onto the aliases tbMSG1/tbUSU1 for a correlated subquery
                    // tied to the outer row's De. That subquery counts all matching rows for that
                    // De across every contact method.
                    string va1 = ProcuraFiltroAtendimentosPadrao.Replace("tbMSG.", "tbMSG1.");
                    va1 = va1.Replace("tbUSU.", "tbUSU1.");
                    va1 = va1 + " AND tbMSG1.De = tbMSG.De";
                    // Builds the Corretor label as "De - count". For example, a sender with 3
                    // phone rows and 2 email rows yields two rows labelled "X - 5", with
                    // TotalMeioContato 3 and 2.
                    string va = "SELECT CONCAT(De,' - ',";
                    va += " (SELECT COUNT(tbMSG1.id) as t1";
                    va += " FROM `msg_usuarios` tbMSG1";
                    va += " LEFT JOIN  `usuario` tbUSU1 ON tbUSU1.`Nome do Usuario`= tbMSG1.`Para`";
                    va = va + " WHERE " + va1;
                    va += " ))  as Corretor, `meio_contato` as MeioContato, COUNT(tbMSG.ID) as TotalMeioContato";
                    va += ",tbMSG.De as CorretorSimples";
                    va += ",total.total as TotalGeral";
                    // Every row carries the literal string 'false' in FrameBotoesInvisivel.
                    va += ",'false' as FrameBotoesInvisivel";
                    va += " FROM `msg_usuarios` tbMSG";
                    va += " LEFT JOIN  `usuario` tbUSU ON tbUSU.`Nome do Usuario`= tbMSG.`Para`";

                    // The derived table `total` counts every row matching the filter, and the
                    // comma join puts that same count on each output row as TotalGeral.
                    va += ",(SELECT count(*) as total from msg_usuarios tbMSG ";
                    va += " LEFT JOIN  `usuario` tbUSU ON tbUSU.`Nome do Usuario`= tbMSG.`Para`";
                    va = va + " WHERE " + ProcuraFiltroAtendimentosPadrao + ") total";

                    va = va + " WHERE " + ProcuraFiltroAtendimentosPadrao;

                    // Grouping by De and meio_contato gives one row per pair; the ordering matches
                    // the grouping used on the client.
                    va += " GROUP BY tbMSG.`De`,tbMSG.`meio_contato`";
                    va += " ORDER BY tbMSG.`De`,tbMSG.`meio_contato`";

                    // Form fields posted to the service: connection values with null replaced by
                    // an empty string, the query type, the SQL text and the filter parameter
                    // values.
                    var parametros = new List<KeyValuePair<string, string>>();
                    parametros.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
                    parametros.Add(new KeyValuePair<string, string>("User", User ?? ""));
                    parametros.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
                    parametros.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
                    parametros.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
                    parametros.Add(new KeyValuePair<string, string>("Query", va));
                    parametros.Add(new KeyValuePair<string, string>("Parametros", ParametrosFiltro()));

                    try
                    {
                        // The client is created for this call and disposed when the method exits,
                        // through the using declaration.
                        using var client = new HttpClient();
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                        var contento = new FormUrlEncodedContent(parametros);

                        using var response1 = await client.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", contento);
                        if (response1.IsSuccessStatusCode)
                        {
                            // Reads the body synchronously with .Result, then deserializes the
                            // JSON array into Atendimento objects.
                            Classes.Atendimento[] ListaFeita = JsonConvert.DeserializeObject<Classes.Atendimento[]>(response1.Content.ReadAsStringAsync().Result);
                            // Resets ItensListagemAtendimento to an empty collection; in the empty
                            // case the list is bound to a grouping of it, which gives no groups.
                            ItensListagemAtendimento = new ObservableCollection<Classes.Atendimento>();

                            // DeserializeObject returns null for a "null" or empty body, so both
                            // that and an empty array show the "no attendances" state.
                            if (ListaFeita == null || ListaFeita.Length == 0)
                            {
                                lstAtendimentoPorRecepcionista.ItemsSource = from c1 in ItensListagemAtendimento
                                                                             orderby c1.Corretor, c1.MeioContato
                                                                             group c1 by c1.Corretor into corretor
                                                                             select new Group<String, Classes.Atendimento>(corretor.Key, corretor.ToList());

                                ImagemTituloPorRecepcionista.Source = "chorando36.png";
                                LblTotalAtendimentosPorRecepcionista.Text = "Nenhum atendimento foi realizado!";

                            }
                            else
                            {

                                // Groups by Corretor, which already includes the per-sender count,
                                // so each header reads "De - total". Rows inside a group follow
                                // MeioContato order.
                                lstAtendimentoPorRecepcionista.ItemsSource = from c1 in ListaFeita
                                                                             orderby c1.Corretor, c1.MeioContato
                                                                             group c1 by c1.Corretor into corretor
                                                                             select new Group<String, Classes.Atendimento>(corretor.Key, corretor.ToList());

                                // TotalGeral is the same on every row, so the first row is enough.
                                LblTotalAtendimentosPorRecepcionista.Text = "Total de " + ListaFeita[0].TotalGeral.ToString() + " atendimento(s)";
                                ImagemTituloPorRecepcionista.Source = "feliz36.png";
                            }
                        }
                        else
                        {
                            // On an HTTP failure, clears the list, shows the sad icon and alerts
                            // with the response body as the message.
                            lstAtendimentoPorRecepcionista.ItemsSource = Enumerable.Empty<Atendimento>();
                            ImagemTituloPorRecepcionista.Source = "chorando36.png";
                            LblTotalAtendimentosPorRecepcionista.Text = "Nenhum atendimento foi realizado!";
                            await DisplayAlert("PROBLEMA COM WEBSERVICE", await response1.Content.ReadAsStringAsync(), "OK");
                        }
                    }
                    catch (Exception ex)
                    {
                        lstAtendimentoPorRecepcionista.ItemsSource = Enumerable.Empty<Atendimento>();
                        ImagemTituloPorRecepcionista.Source = "chorando36.png";
                        LblTotalAtendimentosPorRecepcionista.Text = "Nenhum atendimento foi realizado!";
                        await DisplayAlert("Falhou !!!", ex.Message, "OK");

                        popupLoadingView.IsVisible = false;
                        activityIndicator.IsRunning = false;
                        popupMenu1.IsVisible = true;
                        popUpLista.IsVisible = true;
                        popupFiltroView.IsVisible = false;
                        return;
                    }

                    // Normal exit: hides the loading overlay and shows the menu and list again,
                    // keeping the filter closed.
                    popupLoadingView.IsVisible = false;
                    activityIndicator.IsRunning = false;
                    popupMenu1.IsVisible = true;
                    popUpLista.IsVisible = true;
                    popupFiltroView.IsVisible = false;
                    break;
                // Offline case; the alert was already shown above.
                case "N":
                    break;
                default:
                    break;
            } //fim switch FazConsulta

        }

        private void OnDateSelected(object sender, DateChangedEventArgs e)
        {
            // Keeps the end-date picker from offering days before the chosen start date.
            txtDataFinal.MinimumDate = txtDataIncial.Date;
        }

        /// <summary>
        /// Shows the menu item's CommandParameter in an alert; the sender must be a MenuItem or the
        /// cast throws InvalidCastException.
        /// </summary>
        public void OnDetalharMenu(object sender, EventArgs e)
        {
            var VarMenu = (MenuItem)sender;
            DisplayAlert("DETALHAR", VarMenu.CommandParameter + " lista atendimentos", "OK");
        }

        /// <summary>
        /// Same as OnDetalharMenu with a different message suffix.
        /// </summary>
        public void OnPorCorretorMenu(object sender, EventArgs e)
        {
            var VarMenu = (MenuItem)sender;
            DisplayAlert("DETALHAR", VarMenu.CommandParameter + " POR CORRETOR", "OK");
        }

        /// <summary>
        /// Opens the filter popup and hides the list and menu behind it.
        /// </summary>
        private void OnClickFiltro(object sender, EventArgs args)
        {
            popUpLista.IsVisible = false;
            popupMenu1.IsVisible = false;
            popupFiltroView.IsVisible = true;
        }

        /// <summary>
        /// Reruns the loaders in this order with the current filter controls.
        /// LoadDataAtendimentosPorRecepcionista is async void, so it returns at its first await and
        /// this handler does not wait for it to finish.
        /// </summary>
        private void OnClickOkFiltro(object sender, EventArgs args)
        {
            LoadDataConsultaSimples();
            LoadDataPorStatus();
            LoadDataAtendimentosPorMeioContato();
            LoadDataAtendimentosPorCorretor();
            LoadDataAtendimentosPorRecepcionista();
        }

        /// <summary>
        /// Closes the filter without reloading, so the lists keep their previous results.
        /// </summary>
        private void OnClickCloseFiltro(object sender, EventArgs args)
        {
            popupFiltroView.IsVisible = false;
            popUpLista.IsVisible = true;
            popupMenu1.IsVisible = true;
        }

        private void picCorretor_OnSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tab pattern: the chosen button becomes white on black and the others black on #bdbdbd.
        /// Only the matching one of the five frames is made visible.
        /// </summary>
        private void ClickOptConsultaSimples(object sender, EventArgs e)
        {
            optConsultaSimples.TextColor = Color.White;
            optConsultaSimples.BackgroundColor = Color.Black;

            optTotaisPorStatus.TextColor = Color.Black;
            optTotaisPorStatus.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisFormasAtendimento.TextColor = Color.Black;
            optTotaisFormasAtendimento.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisCorretor.TextColor = Color.Black;
            optTotaisCorretor.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisRecepcionista.TextColor = Color.Black;
            optTotaisRecepcionista.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisLancamento.TextColor = Color.Black;
            optTotaisLancamento.BackgroundColor = Color.FromHex("#bdbdbd");

            fraConsultaSimples.IsVisible = true;
            fraAtendimentoStatus.IsVisible = false;
            fraAtendimentoMeioContato.IsVisible = false;
            fraAtendimentoPorCorretor.IsVisible = false;
            fraAtendimentoPorRecepcionista.IsVisible = false;
        }

        /// <summary>
        /// Same pattern, selecting the status tab and fraAtendimentoStatus.
        /// </summary>
        private void ClickOptTotaisPorStatus(object sender, EventArgs e)
        {
            optConsultaSimples.TextColor = Color.Black;
            optConsultaSimples.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisPorStatus.TextColor = Color.White;
            optTotaisPorStatus.BackgroundColor = Color.Black;

            optTotaisFormasAtendimento.TextColor = Color.Black;
            optTotaisFormasAtendimento.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisCorretor.TextColor = Color.Black;
            optTotaisCorretor.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisRecepcionista.TextColor = Color.Black;
            optTotaisRecepcionista.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisLancamento.TextColor = Color.Black;
            optTotaisLancamento.BackgroundColor = Color.FromHex("#bdbdbd");

            fraConsultaSimples.IsVisible = false;
            fraAtendimentoStatus.IsVisible = true;
            fraAtendimentoMeioContato.IsVisible = false;
            fraAtendimentoPorCorretor.IsVisible = false;
            fraAtendimentoPorRecepcionista.IsVisible = false;
        }

        /// <summary>
        /// Same pattern, selecting the contact-method tab and fraAtendimentoMeioContato.
        /// </summary>
        private void ClickOptTotaisFormasAtendimento(object sender, EventArgs e)
        {
            optConsultaSimples.TextColor = Color.Black;
            optConsultaSimples.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisPorStatus.TextColor = Color.Black;
            optTotaisPorStatus.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisFormasAtendimento.TextColor = Color.White;
            optTotaisFormasAtendimento.BackgroundColor = Color.Black;

            optTotaisCorretor.TextColor = Color.Black;
            optTotaisCorretor.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisRecepcionista.TextColor = Color.Black;
            optTotaisRecepcionista.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisLancamento.TextColor = Color.Black;
            optTotaisLancamento.BackgroundColor = Color.FromHex("#bdbdbd");

            fraConsultaSimples.IsVisible = false;
            fraAtendimentoStatus.IsVisible = false;
            fraAtendimentoMeioContato.IsVisible = true;
            fraAtendimentoPorCorretor.IsVisible = false;
            fraAtendimentoPorRecepcionista.IsVisible = false;
        }

        /// <summary>
        /// Same pattern, selecting the broker tab and fraAtendimentoPorCorretor.
        /// </summary>
        private void ClickOptTotaisCorretor(object sender, EventArgs e)
        {
            optConsultaSimples.TextColor = Color.Black;
            optConsultaSimples.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisPorStatus.TextColor = Color.Black;
            optTotaisPorStatus.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisFormasAtendimento.TextColor = Color.Black;
            optTotaisFormasAtendimento.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisCorretor.TextColor = Color.White;
            optTotaisCorretor.BackgroundColor = Color.Black;

            optTotaisRecepcionista.TextColor = Color.Black;
            optTotaisRecepcionista.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisLancamento.TextColor = Color.Black;
            optTotaisLancamento.BackgroundColor = Color.FromHex("#bdbdbd");

            fraConsultaSimples.IsVisible = false;
            fraAtendimentoStatus.IsVisible = false;
            fraAtendimentoMeioContato.IsVisible = false;
            fraAtendimentoPorCorretor.IsVisible = true;
            fraAtendimentoPorRecepcionista.IsVisible = false;
        }

        /// <summary>
        /// Same pattern, selecting the sender tab and fraAtendimentoPorRecepcionista.
        /// </summary>
        private void ClickOptTotaisRecepcionista(object sender, EventArgs e)
        {
            optConsultaSimples.TextColor = Color.Black;
            optConsultaSimples.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisPorStatus.TextColor = Color.Black;
            optTotaisPorStatus.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisFormasAtendimento.TextColor = Color.Black;
            optTotaisFormasAtendimento.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisCorretor.TextColor = Color.Black;
            optTotaisCorretor.BackgroundColor = Color.FromHex("#bdbdbd");

            optTotaisRecepcionista.TextColor = Color.White;
            optTotaisRecepcionista.BackgroundColor = Color.Black;

            optTotaisLancamento.TextColor = Color.Black;
            optTotaisLancamento.BackgroundColor = Color.FromHex("#bdbdbd");

            fraConsultaSimples.IsVisible = false;
            fraAtendimentoStatus.IsVisible = false;
            fraAtendimentoMeioContato.IsVisible = false;
            fraAtendimentoPorCorretor.IsVisible = false;
            fraAtendimentoPorRecepcionista.IsVisible = true;
        }

        private async void FuncaoPreparaEnvioSMS(String numerotelefone)
        {
            // Opens the composer with an empty body and turns a null number into an empty
            // recipient. EnviaSms catches its own exceptions.
            await EnviaSms("", numerotelefone ?? "");
        }

        /// <summary>
        /// Opens the device SMS composer through Xamarin.Essentials Sms.ComposeAsync.
        /// FeatureNotSupportedException means the device cannot send SMS, and its message is
        /// appended to the alert; any other exception is alerted as is.
        /// </summary>
        public async Task EnviaSms(string texto, string recipiente)
        {
            try
            {
                var message = new SmsMessage(texto, recipiente);
                await Sms.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException fbsEx)
            {
                await DisplayAlert("Falhou !!!", "O envio de Sms não é suportado neste dispositivo." + fbsEx.Message, "OK");
          
            }
            catch (Exception ex)
            {
                await DisplayAlert("Falhou !!!", ex.Message, "OK");
                // Other error has occurred.
            }
        }

        /// <summary>
        /// Changes only button colours: the other buttons are deselected and this one gets a white
        /// background. No frame visibility is changed here.
        /// </summary>
        private void ClickOptTotaisLancamento(object sender, EventArgs e)
        {
            optConsultaSimples.TextColor = Color.Black;
            optConsultaSimples.BackgroundColor = Color.FromHex("#bdbdbd");
            optTotaisPorStatus.TextColor = Color.Black;
            optTotaisFormasAtendimento.TextColor = Color.Black;
            optTotaisCorretor.TextColor = Color.Black;
            optTotaisRecepcionista.TextColor = Color.Black;
            optTotaisPorStatus.BackgroundColor = Color.FromHex("#bdbdbd");
            optTotaisFormasAtendimento.BackgroundColor = Color.FromHex("#bdbdbd");
            optTotaisCorretor.BackgroundColor = Color.FromHex("#bdbdbd");
            optTotaisRecepcionista.BackgroundColor = Color.FromHex("#bdbdbd");
            optTotaisLancamento.BackgroundColor = Color.White;
        }

        private void OnClickListaComTAG(object sender, EventArgs e)
        {
            // Stores "S" under VisualizaObsFases in the application properties and starts saving
            // them without awaiting.
            Xamarin.Forms.Application.Current.Properties["VisualizaObsFases"] = "S";
            Xamarin.Forms.Application.Current.SavePropertiesAsync();

            if (tabelamsgusuario != null)
            {
                // Orders rows by OrdemFase before grouping, so groups follow the order in which
                // each DescricaoFase first appears. Each group counts only rows with IdMsgUsuario
                // > 0 and takes ObsFase from its first row. For example, ids 5 ("A"), 0 ("B") and
                // 7 ("B") give A = 1 and B = 1.
                var Consulta3 = from table1 in tabelamsgusuario
                                orderby table1.OrdemFase ascending
                                group table1 by table1.DescricaoFase into Grupo
                                select new { VarDescricaoFase = Grupo.Key,
                                    VarTotal = Grupo.Count(x2 => x2.IdMsgUsuario > 0),
                                    VarObsFase = Grupo.Select(x3 => x3.ObsFase).ToList()[0].ToString(),
                                    VarVisualizaObsFase = true };
                lstAtendimentoPorStatus.ItemsSource = Consulta3;
            }
        }


    }
}
