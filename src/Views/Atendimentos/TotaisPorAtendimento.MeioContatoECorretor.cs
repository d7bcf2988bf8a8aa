/*
 * Builds a filtered SQL query from the page's filter controls, posts it with connection settings
 * to a web service that runs generic queries, and binds the grouped JSON rows to one of two lists.
 * The first method counts records by contact means and access type. The second counts them by the
 * Para column and contact means. Both rebuild the shared ProcuraFiltroAtendimentosPadrao field the
 * same way before writing their query, and both send ParametrosFiltro() alongside it. While the
 * request runs, a loading popup replaces the menu, filter and list popups, and these are restored
 * when it ends.
 */
using ImoCorretor.Classes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using System.Net.Http.Headers;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class TotaisPorAtendimento : PaginaAtendimentos
    {
        /// <summary>
        /// Declared async void, so a caller cannot await it or catch its exceptions; only the try
        /// block around the HTTP call handles failures.
        /// </summary>
        public async void LoadDataAtendimentosPorMeioContato()
        {
            // "S" runs the query and "N" skips it; the switch below branches on this flag, so when
            // offline only the alert is shown.
            string FazConsulta = "S";
            //------ Verificar conexão com internet ---------------
            if (Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                FazConsulta = "N";
                await DisplayAlert("INTERNET OFFLINE", "VOCÊ ESTÁ SEM CONEXÃO COM A INTERNET!, NÃO SERÁ EFETUADO O FILTRO DE DADOS.", "OK");
            }

            switch (FazConsulta)
            {
                case "S":
                    // Hides the menu, filter and list popups and shows the spinner before any
                    // work, so the user cannot change the filter while the query is built and
                    // sent.
                    popupMenu1.IsVisible = false;
                    popupFiltroView.IsVisible = false;
                    popUpLista.IsVisible = false;
                    activityIndicator.IsRunning = true;
                    popupLoadingView.IsVisible = true;

                    // Month and day are not zero-padded, so month 3 and day 5 give "...-3-5";
                    // these strings are pasted into the date range condition further down.
                    var varIniDate = txtDataIncial.Date.Year.ToString() + "-" + txtDataIncial.Date.Month.ToString() + "-" + txtDataIncial.Date.Day.ToString();
                    var varFinDate = txtDataFinal.Date.Year.ToString() + "-" + txtDataFinal.Date.Month.ToString() + "-" + txtDataFinal.Date.Day.ToString();

                    // Rebuilt from scratch on every call, so conditions from a previous run never
                    // accumulate; rows with status EXCLUIDO are always left out.
                    ProcuraFiltroAtendimentosPadrao = "tbMSG.`status`<>'EXCLUIDO'";

                    if (CorretorSelecionadoNoFiltro != "<TODOS>")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Para`=@corretor";
                    }

                    // The team condition refers to the tbUSU alias, which exists only through the
                    // LEFT JOIN with `usuario`, so every query that embeds this filter must
                    // include that join.
                    if (VarEquipe != "<TODOS>")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbUSU.`Equipe`=@equipe";
                    }

                    // The phone text is trimmed, and a match in any of the three phone columns as
                    // a substring is enough.
                    var TelefonePesquisa = TxtFiltroTelefone.Text.Trim();
                    if (TelefonePesquisa != "")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND (tbMSG.`Telefone para Retorno` LIKE CONCAT('%', @telefone, '%') OR tbMSG.`telefone_retorno2` LIKE CONCAT('%', @telefone, '%') OR tbMSG.`telefone_retorno3` LIKE CONCAT('%', @telefone, '%')) ";
                    }


                    // Unlike the phone, the name is not trimmed, so a name made only of spaces
                    // still adds the LIKE condition.
                    if (TxtFiltroNomeCliente.Text.ToString() != "")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Nome Cliente` LIKE CONCAT('%', @nome, '%')";
                    }



                    // The sector condition is added unconditionally, so @setor must always have a
                    // value.
                    ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.SETOR =@setor";


                    // The range covers the whole of both days, from 00:00:00 on the start day to
                    // 23:59:59 on the end day, and the dates are embedded as literals rather than
                    // placeholders.
                    ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Data e Hora do Envio` BETWEEN '" + varIniDate + " 00:00:00' AND '" + varFinDate + " 23:59:59'";

                    // A non-blank id replaces the whole condition: only the EXCLUIDO exclusion and
                    // the optional user filter remain, and the team, phone, name, sector and date
                    // filters are dropped.
                    if (TxtFiltroId.Text.Trim() != "" )
                    {
                        ProcuraFiltroAtendimentosPadrao = "tbMSG.`status`<>'EXCLUIDO' AND tbMSG.id = @id";
                        if (CorretorSelecionadoNoFiltro != "<TODOS>")
                        {
                            ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Para`=@corretor";
                        }
                    }

                    // Copies the filter for the correlated subquery by renaming the aliases to
                    // tbMSG1 and tbUSU1, so the inner count reads its own tables with the same
                    // conditions.
                    var ProcuraFiltroAtendimentosPadraoTotalMeioContato = ProcuraFiltroAtendimentosPadrao.Replace("tbMSG.", "tbMSG1.");
                    ProcuraFiltroAtendimentosPadraoTotalMeioContato = ProcuraFiltroAtendimentosPadraoTotalMeioContato.Replace("tbUSU.", "tbUSU1.");
                    // Ties each inner count to the outer row's contact means, so the subquery
                    // counts all filtered records of that contact means across every access type.
                    ProcuraFiltroAtendimentosPadraoTotalMeioContato =  ProcuraFiltroAtendimentosPadraoTotalMeioContato + " AND tbMSG1.meio_contato = tbMSG.meio_contato";

                    // MeioContato becomes "contact means - count". For example, 12 filtered
                    // records of means X yield "X - 12", while TotalTipoAcesso holds only the
                    // count for that row's access type.
                    var Sql_Geral = "SELECT CONCAT(meio_contato,' - ',"; 
                    Sql_Geral = Sql_Geral + " (SELECT COUNT(tbMSG1.id) as t1";
                    Sql_Geral = Sql_Geral + " FROM `msg_usuarios` tbMSG1";
                    Sql_Geral = Sql_Geral + " LEFT JOIN  `usuario` tbUSU1 ON tbUSU1.`Nome do Usuario`= tbMSG1.`Para`";
                    Sql_Geral = Sql_Geral + " WHERE " + ProcuraFiltroAtendimentosPadraoTotalMeioContato;
                    Sql_Geral = Sql_Geral + " ))  as MeioContato, `Acesso` as TipoAcesso, COUNT(tbMSG.ID) as TotalTipoAcesso";
                    Sql_Geral = Sql_Geral + ",tbMSG.meio_contato as MeioContatoSimples";
                    Sql_Geral = Sql_Geral + ",total.total as TotalGeral";
                    Sql_Geral = Sql_Geral + ",'false' as FrameBotoesInvisivel";
                    Sql_Geral = Sql_Geral + " FROM `msg_usuarios` tbMSG";
                    Sql_Geral = Sql_Geral + " LEFT JOIN  `usuario` tbUSU ON tbUSU.`Nome do Usuario`= tbMSG.`Para`";
                    // The derived table total counts every filtered record once. Because it is
                    // joined with a comma, every result row carries the same TotalGeral.
                    Sql_Geral = Sql_Geral + ",(SELECT count(*) as total from msg_usuarios tbMSG ";
                    Sql_Geral = Sql_Geral + " LEFT JOIN  `usuario` tbUSU ON tbUSU.`Nome do Usuario`= tbMSG.`Para`";
                    Sql_Geral = Sql_Geral + " WHERE " + ProcuraFiltroAtendimentosPadrao + ") total";
                    Sql_Geral = Sql_Geral + " WHERE " + ProcuraFiltroAtendimentosPadrao;
                    // One row per pair of contact means and access type, ordered the same way.
                    Sql_Geral = Sql_Geral + " GROUP BY tbMSG.`meio_contato`,tbMSG.`Acesso`";
                    Sql_Geral = Sql_Geral + " ORDER BY tbMSG.`meio_contato`,tbMSG.`Acesso`";

                    // Connection values that are null are sent as empty strings; TipoConsulta
                    // "Generica" goes to the same service endpoint as the query text.
                    var keyValues = new List<KeyValuePair<string, string>>();
                    keyValues.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
                    keyValues.Add(new KeyValuePair<string, string>("User", User ?? ""));
                    keyValues.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
                    keyValues.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
                    keyValues.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
                    keyValues.Add(new KeyValuePair<string, string>("Query", Sql_Geral));
                    // The query text holds only named placeholders such as @setor and @corretor,
                    // and this field is sent with it. Which placeholders appear depends on the
                    // filters chosen above.
                    keyValues.Add(new KeyValuePair<string, string>("Parametros", ParametrosFiltro()));

                    try
                    {
                        using HttpClient httpClient = new HttpClient();
                        // Asks the service to answer with JSON, which is deserialized below.
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        var req = new FormUrlEncodedContent(keyValues);
                        using var response = await httpClient.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", req);

                        if (response.IsSuccessStatusCode)
                        {
                            // A null or empty array means no matching rows; otherwise every
                            // element is one grouped row from the query.
                            var consulta = JsonConvert.DeserializeObject<Atendimento[]>(response.Content.ReadAsStringAsync().Result);
                            // Reset to an empty collection; in the empty branch it serves as the
                            // list source, so the list shows no groups.
                            ItensListagemAtendimento = new ObservableCollection<Atendimento>();
                            if (consulta == null || consulta.Length == 0)
                            {
                                // Sorts by MeioContato and then TipoAcesso, and groups by
                                // MeioContato. Because that text already includes the per-means
                                // total, each contact means forms a single group whose header
                                // shows its count.
                                lstAtendimentoMeioContato.ItemsSource = ItensListagemAtendimento.OrderBy(c => c.MeioContato).ThenBy(c => c.TipoAcesso).GroupBy(c => c.MeioContato).Select(meioscontatos => new Group<string, Atendimento>(meioscontatos.Key, meioscontatos.ToList<Atendimento>()));
                                ImagemTituloMeioContato.Source = "chorando36.png";
                                LblTotalAtendimentosMeioContato.Text = "Nenhum atendimento foi realizado!";
                            }
                            else
                            {
                                lstAtendimentoMeioContato.ItemsSource = consulta.OrderBy(c => c.MeioContato).ThenBy(c => c.TipoAcesso).GroupBy(c => c.MeioContato).Select(meioscontatos => new Group<string, Atendimento>(meioscontatos.Key, meioscontatos.ToList<Atendimento>()));
                                // Reading only the first row is enough, because the cross-joined
                                // total gives every row the same TotalGeral.
                                LblTotalAtendimentosMeioContato.Text = "Total de " + consulta[0].TotalGeral.ToString() + " atendimento(s)";
                                ImagemTituloMeioContato.Source = "feliz36.png";
                            }
                        }
                        else
                        {
                            // A non-success status clears the list and then shows the response
                            // body as the alert text.
                            lstAtendimentoMeioContato.ItemsSource = Enumerable.Empty<Atendimento>();
                            ImagemTituloMeioContato.Source = "chorando36.png";
                            LblTotalAtendimentosMeioContato.Text = "Nenhum atendimento foi realizado!";
                            await DisplayAlert("PROBLEMA COM WEBSERVICE", await response.Content.ReadAsStringAsync(), "OK");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Same reset as for a failed status. The popups are restored here before
                        // returning, because the early return skips the restore that follows the
                        // try block.
                        lstAtendimentoMeioContato.ItemsSource = Enumerable.Empty<Atendimento>();
                        ImagemTituloMeioContato.Source = "chorando36.png";
                        LblTotalAtendimentosMeioContato.Text = "Nenhum atendimento foi realizado!";
                        await DisplayAlert("Falhou !!!", ex.Message, "OK");
                        
                        popupLoadingView.IsVisible = false;
                        activityIndicator.IsRunning = false;
                        popupMenu1.IsVisible = true;
                        popUpLista.IsVisible = true;
                        popupFiltroView.IsVisible = false;
                        return;
                    }

                    // Reached after a successful response or a failed status; it puts back the
                    // menu and list and keeps the filter closed.
                    popupLoadingView.IsVisible = false;
                    activityIndicator.IsRunning = false;
                    popupMenu1.IsVisible = true;
                    popUpLista.IsVisible = true;
                    popupFiltroView.IsVisible = false;
                    break;
                // Offline case: the alert has already been shown and the popups were never hidden,
                // so there is nothing to undo.
                case "N":
                    break;
            }

        }
        
        /// <summary>
        /// Same flow as LoadDataAtendimentosPorMeioContato, but the rows are grouped by the Para
        /// column and then by contact means, and they are bound to lstAtendimentoPorCorretor.
        /// </summary>
        public async void LoadDataAtendimentosPorCorretor()
        {
            string FazConsulta = "S";
            //------ Verificar conexão com internet ---------------
            if (Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
            {
                FazConsulta = "N";
                await DisplayAlert("INTERNET OFFLINE", "VOCÊ ESTÁ SEM CONEXÃO COM A INTERNET!, NÃO SERÁ EFETUADO O FILTRO DE DADOS.", "OK");
            }

            switch (FazConsulta)
            {
                case "S":
                    popupMenu1.IsVisible = false;
                    popupFiltroView.IsVisible = false;
                    popUpLista.IsVisible = false;
                    activityIndicator.IsRunning = true;
                    popupLoadingView.IsVisible = true;

                    var varIniDate = txtDataIncial.Date.Year.ToString() + "-" + txtDataIncial.Date.Month.ToString() + "-" + txtDataIncial.Date.Day.ToString();
                    var varFinDate = txtDataFinal.Date.Year.ToString() + "-" + txtDataFinal.Date.Month.ToString() + "-" + txtDataFinal.Date.Day.ToString();

                    // Rebuilds the shared filter with exactly the same rules as the contact-means
                    // method, so both lists count the same set of records.
                    ProcuraFiltroAtendimentosPadrao = "tbMSG.`status`<>'EXCLUIDO'";

                    if (CorretorSelecionadoNoFiltro != "<TODOS>")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Para`=@corretor";
                    }

                    if (VarEquipe != "<TODOS>")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbUSU.`Equipe`=@equipe";
                    }

                    var TelefonePesquisa = TxtFiltroTelefone.Text.Trim();
                    if (TelefonePesquisa != "")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND (tbMSG.`Telefone para Retorno` LIKE CONCAT('%', @telefone, '%') OR tbMSG.`telefone_retorno2` LIKE CONCAT('%', @telefone, '%') OR tbMSG.`telefone_retorno3` LIKE CONCAT('%', @telefone, '%')) ";
                    }


                    if (TxtFiltroNomeCliente.Text.ToString() != "")
                    {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Nome Cliente` LIKE CONCAT('%', @nome, '%')";
                    }



                    ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.SETOR =@setor";


                    ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Data e Hora do Envio` BETWEEN '" + varIniDate + " 00:00:00' AND '" + varFinDate + " 23:59:59'";

                    // A non-blank id again drops the team, phone, name, sector and date
                    // conditions, leaving only the exclusion and the optional user filter.
                    if (TxtFiltroId.Text.Trim() != "" )
                    {
                        ProcuraFiltroAtendimentosPadrao = "tbMSG.`status`<>'EXCLUIDO' AND tbMSG.id = @id";
                        if (CorretorSelecionadoNoFiltro != "<TODOS>")
                        {
                            ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Para`=@corretor";
                        }
                    }

                    // The aliases are renamed as in the other method, but the correlation is on
                    // Para, so the inner count covers every contact means of that user.
                    var ProcuraFiltroAtendimentosPadraoTotalCorretor = ProcuraFiltroAtendimentosPadrao.Replace("tbMSG.", "tbMSG1.");
                    ProcuraFiltroAtendimentosPadraoTotalCorretor = ProcuraFiltroAtendimentosPadraoTotalCorretor.Replace("tbUSU.", "tbUSU1.");
                    ProcuraFiltroAtendimentosPadraoTotalCorretor =  ProcuraFiltroAtendimentosPadraoTotalCorretor + " AND tbMSG1.Para = tbMSG.Para";

                    // Corretor becomes "Para value - count", for example "A - 30" when A has 30
                    // filtered records, while TotalMeioContato counts only that row's contact
                    // means.
                    var Sql_Geral = "SELECT CONCAT(Para,' - ',"; 
                    Sql_Geral = Sql_Geral + " (SELECT COUNT(tbMSG1.id) as t1";
                    Sql_Geral = Sql_Geral + " FROM `msg_usuarios` tbMSG1";
                    Sql_Geral = Sql_Geral + " LEFT JOIN  `usuario` tbUSU1 ON tbUSU1.`Nome do Usuario`= tbMSG1.`Para`";
                    Sql_Geral = Sql_Geral + " WHERE " + ProcuraFiltroAtendimentosPadraoTotalCorretor;
                    Sql_Geral = Sql_Geral + " ))  as Corretor, `meio_contato` as MeioContato, COUNT(tbMSG.ID) as TotalMeioContato";
                    Sql_Geral = Sql_Geral + ",tbMSG.Para as CorretorSimples";
                    Sql_Geral = Sql_Geral + ",total.total as TotalGeral";
                    Sql_Geral = Sql_Geral + ",'false' as FrameBotoesInvisivel";
                    Sql_Geral = Sql_Geral + " FROM `msg_usuarios` tbMSG";
                    Sql_Geral = Sql_Geral + " LEFT JOIN  `usuario` tbUSU ON tbUSU.`Nome do Usuario`= tbMSG.`Para`";
                    // The same cross-joined total gives every row one shared TotalGeral.
                    Sql_Geral = Sql_Geral + ",(SELECT count(*) as total from msg_usuarios tbMSG ";
                    Sql_Geral = Sql_Geral + " LEFT JOIN  `usuario` tbUSU ON tbUSU.`Nome do Usuario`= tbMSG.`Para`";
                    Sql_Geral = Sql_Geral + " WHERE " + ProcuraFiltroAtendimentosPadrao + ") total";
                    Sql_Geral = Sql_Geral + " WHERE " + ProcuraFiltroAtendimentosPadrao;
                    // One row per pair of Para value and contact means.
                    Sql_Geral = Sql_Geral + " GROUP BY tbMSG.`Para`,tbMSG.`meio_contato`";
                    Sql_Geral = Sql_Geral + " ORDER BY tbMSG.`Para`,tbMSG.`meio_contato`";

                    var keyValues = new List<KeyValuePair<string, string>>();
                    keyValues.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
                    keyValues.Add(new KeyValuePair<string, string>("User", User ?? ""));
                    keyValues.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
                    keyValues.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
                    keyValues.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
                    keyValues.Add(new KeyValuePair<string, string>("Query", Sql_Geral));
                    keyValues.Add(new KeyValuePair<string, string>("Parametros", ParametrosFiltro()));

                    try
                    {
                        using HttpClient httpClient = new HttpClient();
                        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        var req = new FormUrlEncodedContent(keyValues);
                        using var response = await httpClient.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", req);

                        if (response.IsSuccessStatusCode)
                        {
                            var consulta = JsonConvert.DeserializeObject<Atendimento[]>(response.Content.ReadAsStringAsync().Result);
                            ItensListagemAtendimento = new ObservableCollection<Atendimento>();
                            if (consulta == null || consulta.Length == 0)
                            {
                                // Groups by Corretor, whose text includes the per-user total, so
                                // each user forms one group sorted by contact means.
                                lstAtendimentoPorCorretor.ItemsSource = ItensListagemAtendimento.OrderBy(c => c.Corretor).ThenBy(c => c.MeioContato).GroupBy(c => c.Corretor).Select(corretor => new Group<string, Atendimento>(corretor.Key, corretor.ToList<Atendimento>()));
                                ImagemTituloPorCorretor.Source = "chorando36.png";
                                LblTotalAtendimentosPorCorretor.Text = "Nenhum atendimento foi realizado!";
                            }
                            else
                            {
                                lstAtendimentoPorCorretor.ItemsSource = consulta.OrderBy(c => c.Corretor).ThenBy(c => c.MeioContato).GroupBy(c => c.Corretor).Select(corretor => new Group<string, Atendimento>(corretor.Key, corretor.ToList<Atendimento>()));
                                // The first row's TotalGeral is the total of all filtered records
                                // and is the same on every row.
                                LblTotalAtendimentosPorCorretor.Text = "Total de " + consulta[0].TotalGeral.ToString() + " atendimento(s)";
                                ImagemTituloPorCorretor.Source = "feliz36.png";
                            }
                        }
                        else
                        {
                            // A failed status clears the list and shows the service's response
                            // body.
                            lstAtendimentoPorCorretor.ItemsSource = Enumerable.Empty<Atendimento>();
                            ImagemTituloPorCorretor.Source = "chorando36.png";
                            LblTotalAtendimentosPorCorretor.Text = "Nenhum atendimento foi realizado!";
                            await DisplayAlert("PROBLEMA COM WEBSERVICE", await response.Content.ReadAsStringAsync(), "OK");
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception path resets this list and restores the popups itself,
                        // because the return skips the restore after the try block.
                        lstAtendimentoPorCorretor.ItemsSource = Enumerable.Empty<Atendimento>();
                        ImagemTituloPorCorretor.Source = "chorando36.png";
                        LblTotalAtendimentosPorCorretor.Text = "Nenhum atendimento foi realizado!";
                        await DisplayAlert("Falhou !!!", ex.Message, "OK");
                        
                        popupLoadingView.IsVisible = false;
                        activityIndicator.IsRunning = false;
                        popupMenu1.IsVisible = true;
                        popUpLista.IsVisible = true;
                        popupFiltroView.IsVisible = false;
                        return;
                    }

                    // Restores the popups after a successful response or a failed status.
                    popupLoadingView.IsVisible = false;
                    activityIndicator.IsRunning = false;
                    popupMenu1.IsVisible = true;
                    popUpLista.IsVisible = true;
                    popupFiltroView.IsVisible = false;
                    break;
                // Offline: the popups were never hidden, so nothing needs restoring.
                case "N":
                    break;
            }

        }
    }
}
