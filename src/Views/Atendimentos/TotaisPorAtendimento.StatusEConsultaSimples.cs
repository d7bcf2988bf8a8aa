/*
 * Loads attendance data for the page from a web service in two views: totals per status phase, and
 * a flat list of attendances. Each loader first checks connectivity. It then hides the menu,
 * filter and list behind a loading overlay and builds SQL filter text from the filter controls
 * into the shared field ProcuraFiltroAtendimentosPadrao. The full query goes by POST to
 * ConsultasGenericas.php with the connection fields and the JSON from ParametrosFiltro. The reply
 * is deserialized into tabelamsgusuario or tabelamsgusuario2 and bound to the matching list. Typed
 * text travels as named parameters, while the picked date range is written straight into the SQL
 * text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using ImoCorretor.Classes;
using Xamarin.Essentials;


namespace ImoCorretor.Views.Atendimentos {

    public partial class TotaisPorAtendimento : PaginaAtendimentos {

        /// <summary>
        /// The filter's values, posted beside each query as the web service's Parametros and read
        /// in it as @setor, @corretor, @equipe, @telefone, @nome and @id.
        /// </summary>
        private string ParametrosFiltro() {
            // Null sector, broker or team selections are sent as "", so the service always
            // receives all six keys. Phone and id are trimmed here just as the loaders trim them
            // before testing for emptiness.
            return JsonConvert.SerializeObject(new Dictionary<string, object> {
                { "setor", VarSetor ?? "" }, { "corretor", CorretorSelecionadoNoFiltro ?? "" }, { "equipe", VarEquipe ?? "" },
                { "telefone", TxtFiltroTelefone.Text.Trim() }, { "nome", TxtFiltroNomeCliente.Text.ToString() }, { "id", TxtFiltroId.Text.Trim() }
            });
        }

        /// <summary>
        /// Fills lstAtendimentoPorStatus with one row per status phase of the selected sector, each
        /// carrying the count of clients whose latest attendance sits in that phase.
        /// </summary>
        public async void LoadDataPorStatus() {

            // "S" runs the query and "N" only restores the screen. The offline alert is awaited
            // before the switch, so the overlay is never shown while it is open.
            string FazConsulta = "S";

            if (Connectivity.NetworkAccess != NetworkAccess.Internet) {
                FazConsulta = "N";
                await DisplayAlert("INTERNET OFFLINE", "VOCÊ ESTÁ SEM CONEXÃO COM A INTERNET!, NÃO SERÁ EFETUADO O FILTRO DE DADOS.", "OK");
            }

            switch (FazConsulta) {

                case "S":
                    // The menu, filter and list are hidden while the request runs. After either
                    // outcome the menu and list are shown again, but the filter panel stays
                    // closed.
                    popupMenu1.IsVisible = false;
                    popupFiltroView.IsVisible = false;
                    popUpLista.IsVisible = false;
                    activityIndicator.IsRunning = true;
                    popupLoadingView.IsVisible = true;

                    // If the key is absent, VarVisualizaObsFases keeps whatever value it already
                    // had. Only the exact value "N" hides the phase notes further down.
                    if (Application.Current.Properties.ContainsKey("VisualizaObsFases")) {
                        VarVisualizaObsFases = Application.Current.Properties["VisualizaObsFases"]?.ToString() ?? "";
                    }

                    // Month and day are not zero-padded, so month 3 and day 5 give "-3-5". The
                    // text is later placed inside quotes with explicit " 00:00:00" and " 23:59:59"
                    // times to cover whole days.
                    string dataIncial = txtDataIncial.Date.Year.ToString() + "-" + txtDataIncial.Date.Month.ToString() + "-" + txtDataIncial.Date.Day.ToString();
                    string dataFinal = txtDataFinal.Date.Year.ToString() + "-" + txtDataFinal.Date.Month.ToString() + "-" + txtDataFinal.Date.Day.ToString();

                    // This clause tests tbMSGUltimo, the latest message per client chosen in the
                    // inner grouping. It therefore decides which phase a client is counted in, not
                    // which messages are grouped.
                    ProcuraFiltroAtendimentosPadrao = "tbMSGUltimo.SETOR =@setor";
                    if (CorretorSelecionadoNoFiltro != "<TODOS>") {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSGUltimo.`Para`=@corretor";
                    }

                    if (VarEquipe != "<TODOS>") {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSGUltimo.`Equipe`=@equipe";
                    }

                    string TelefonePesquisa = TxtFiltroTelefone.Text.Trim();
                    if (TelefonePesquisa != "") {
                        // The typed digits match anywhere in any of the three phone columns,
                        // through a LIKE with % on both sides.
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND (tbMSGUltimo.`Telefone para Retorno` LIKE CONCAT('%', @telefone, '%') OR tbMSGUltimo.`telefone_retorno2` LIKE CONCAT('%', @telefone, '%') OR tbMSGUltimo.`telefone_retorno3` LIKE CONCAT('%', @telefone, '%')) ";
                    }

                    // The name is not trimmed, so a name made only of spaces still adds this
                    // condition and searches for those spaces.
                    if (TxtFiltroNomeCliente.Text.ToString() != "") {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSGUltimo.`Nome Cliente` LIKE CONCAT('%', @nome, '%')";
                    }

                    // Rules which messages compete to be a client's latest. A message qualifies if
                    // its return date falls in the range, or if it has no return date and its send
                    // date falls in the range.
                    string ProcuraFiltroAtendimentosPadrao2 = "tbMSG2.`status`<>'EXCLUIDO'";
                    ProcuraFiltroAtendimentosPadrao2 = ProcuraFiltroAtendimentosPadrao2 + " AND ((tbMSG2.`Data Retorno` BETWEEN '" + dataIncial + " 00:00:00' AND '" + dataFinal + " 23:59:59') or (tbMSG2.`Data e Hora do Envio` BETWEEN '" + dataIncial + " 00:00:00' AND '" + dataFinal + " 23:59:59' and tbMSG2.`Data Retorno` is NULL))";

                    // A typed id replaces the date window entirely, so only that one non-excluded
                    // message can become a client's latest.
                    if (TxtFiltroId.Text.Trim() != "") {
                        ProcuraFiltroAtendimentosPadrao2 = "tbMSG2.`status`<>'EXCLUIDO' AND tbMSG2.id = @id";
                        if (CorretorSelecionadoNoFiltro != "<TODOS>") {
                            ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSGUltimo.`Para`=@corretor";
                        }
                    }

                    // The phase table drives the query. Subquery b picks each client's highest
                    // message id, and each phase joins to the clients whose latest message has
                    // that phase as its Status do Retorno and passes the tbMSGUltimo filter. A
                    // phase with no match still yields one row with null message columns, which
                    // IdMsgUsuario turns into 0.
                    string Query1 = "SELECT 'True' as VisualizaObsFase,tbFASES.ordem as OrdemFase,tbFASES.identificacao_fase as IdentidicacaoFase,tbFASES.descricao_fase as DescricaoFase, tbFASES.obs_fase as ObsFase, if(isnull(tbMSG.`id`),0,tbMSG.`id`) as IdMsgUsuario,tbMSG.`De`,tbMSG.`Data e Hora do Envio` as data_envio,tbMSG.`Para`,tbClientes.`NOMEFIR` as NomeCliente,tbMSG.`email_cliente`,tbMSG.`Msg`,tbMSG.`Acesso`,tbMSG.`codigo_imovel`,tbMSG.`perfil_imovel`,tbMSG.`origem_perfil`,CONCAT(IFNULL(tbMSG.`Telefone Para Retorno`, ''), '/', IFNULL(tbMSG.`telefone_retorno2`, ''), '/', IFNULL(tbMSG.`telefone_retorno3`, '')) As `telefones_retorno`,tbMSG.`Data Retorno` as DataRetorno,tbMSG.`gerente`,IF(tbMSG.regra3 = 'S', 'REGRA 3', '') as Regra3,if (tbMSG.SETOR = 'CORRETAGEM','VENDA','LOCAÇÃO') as Setor";
                    Query1 += " , tbMSG.`Status do Retorno` as status_retorno,tbMSG.`perfil_imovel` as PerfilImovel,tbMSG.`origem_perfil` as OrigemPerfil,CONCAT(tbMSG.`perfil_imovel`, ' ', tbMSG.`origem_perfil`) as PerfilEOrigem, if(isnull(tbMSG.id_clientes),0,tbMSG.id_clientes) as id_clientes";
                    // Counts days since the return date, or since the send date when there is no
                    // return date. For example, a message sent ten days ago with no return gives
                    // 10.
                    Query1 += " ,DATEDIFF(now(), IF(ISNULL(tbMSG.`Data Retorno`), tbMSG.`Data e Hora do Envio`,tbMSG.`Data Retorno`)) as DiasSemRetorno,tbUSU.equipe as Equipe";
                    Query1 += " ,tbMSG.`Telefone Para Retorno` as Telefone1, tbMSG.telefone_retorno2 as Telefone2, tbMSG.telefone_retorno3 as Telefone3";
                    // These visibility flags come back as the strings 'true' or 'false', not as
                    // booleans. Each is 'false' when its column is empty or NULL.
                    Query1 += " ,if(tbMSG.`Telefone Para Retorno` = '' OR tbMSG.`Telefone Para Retorno` IS NULL, 'false','true') as Telefone1Visivel";
                    Query1 += " ,if(tbMSG.telefone_retorno2 = '' OR tbMSG.telefone_retorno2 IS NULL, 'false','true') as Telefone2Visivel";
                    Query1 += " ,if(tbMSG.telefone_retorno3 = '' OR tbMSG.telefone_retorno3 IS NULL, 'false','true') as Telefone3Visivel";
                    Query1 += " ,tbMSG.`email_cliente`";
                    Query1 += " ,if(tbMSG.MSG = '' OR tbMSG.MSG IS NULL, 'false','true') as MsgVisivel";
                    Query1 += " ,tbMSG.`codigo_imovel`,if(tbMSG.codigo_imovel = '' OR tbMSG.codigo_imovel IS NULL, 'false','true') as CodigoImovelVisivel";
                    Query1 += " ,if(tbMSG.email_cliente = '' OR tbMSG.email_cliente IS NULL, 'false','true') as EmailVisivel";
                    // Any SETOR other than CORRETAGEM, including NULL, is shown as LOCAÇÃO.
                    Query1 += " ,tbMSG.`Data Retorno` as DataRetorno,tbMSG.`gerente`,IF(tbMSG.regra3 = 'S', 'REGRA 3', '') as Regra3,if (tbMSG.SETOR = 'CORRETAGEM','VENDA','LOCAÇÃO') as Setor";
                    Query1 += " FROM `atendimento_cliente_fases` AS tbFASES";
                    Query1 += " LEFT JOIN(select max(tbMSG2.id) as maxid, tbMSG2.id_clientes as IdCliente";
                    Query1 += " from `msg_usuarios` tbMSG2";
                    Query1 += " LEFT JOIN  `usuario` tbUSU2 ON tbUSU2.`Nome do Usuario`= tbMSG2.`Para`";
                    Query1 += " WHERE " + ProcuraFiltroAtendimentosPadrao2;
                    Query1 += " group by tbMSG2.id_clientes) ";
                    // Because the phase comparison sits inside the join condition, a client whose
                    // latest message fails the filters matches no phase. That client then adds
                    // nothing to any total.
                    Query1 += " as b on(tbFASES.identificacao_fase = (select tbMSGUltimo.`Status do Retorno` FROM msg_usuarios tbMSGUltimo WHERE tbMSGUltimo.id = b.maxid and " + ProcuraFiltroAtendimentosPadrao + ") ) ";
                    Query1 += " LEFT JOIN msg_usuarios tbMSG ON tbMSG.id = b.maxid";
                    Query1 += " LEFT JOIN repique_clientes tbRepique ON tbRepique.id = (SELECT max(tbRepique2.id) AS maxidrepique FROM `repique_clientes` tbRepique2 WHERE b.maxid = tbRepique2.id_ficha GROUP BY tbRepique2.id_ficha ) ";
                    Query1 += " LEFT JOIN  `clientes` tbClientes ON tbClientes.`CODIGO`= tbMSG.`id_clientes`";
                    Query1 += " LEFT JOIN  `usuario` tbUSU ON tbUSU.`Nome do Usuario`= tbMSG.`Para`";
                    // Restricts the phases listed to the selected sector, in the order set by
                    // their ordem column.
                    Query1 += " WHERE tbFASES.setor = @setor";
                    Query1 += " ORDER BY tbFASES.ordem";


                    var parametros2 = new List<KeyValuePair<string, string>>();
                    parametros2.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
                    parametros2.Add(new KeyValuePair<string, string>("User", User ?? ""));
                    parametros2.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
                    parametros2.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
                    parametros2.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
                    parametros2.Add(new KeyValuePair<string, string>("Query", Query1));
                    // The SQL refers to @setor, @corretor and the other names, and the values
                    // travel separately in this JSON.
                    parametros2.Add(new KeyValuePair<string, string>("Parametros", ParametrosFiltro()));

                    try {
                        using HttpClient httpClient2 = new HttpClient();
                        // The body is posted form-encoded, and only the Accept header asks for
                        // JSON.
                        httpClient2.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                        var content2 = new FormUrlEncodedContent(parametros2);
                        using var response2 = await httpClient2.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", content2);
                        if (response2.IsSuccessStatusCode) {
                            var json2 = response2.Content.ReadAsStringAsync().Result;
                            // On an HTTP success the body is expected to be a JSON array of rows.
                            // A null result leaves the list as it was.
                            tabelamsgusuario = JsonConvert.DeserializeObject<ObservableCollection<TabelaMsgUsuarios>>(json2);

                            if (tabelamsgusuario != null) {
                                bool varMostraObsFases = true;
                                // All groups share the same flag.
                                if (VarVisualizaObsFases == "N") varMostraObsFases = false;
                                // Sorting before grouping keeps the groups in phase order, because
                                // GroupBy emits groups in the order their keys first appear. Rows
                                // with IdMsgUsuario 0 are the placeholders for empty phases. A
                                // phase with two matching clients counts 2, while an empty phase
                                // has one placeholder row and counts 0. The note is taken from the
                                // group's first row.
                                var consultagroupbyOrdem = tabelamsgusuario.OrderBy(table1 => table1.OrdemFase)
                                                                  .GroupBy(table1 => table1.DescricaoFase)
                                                                  .Select(Grupo => new
                                                                  {
                                                                      VarDescricaoFase = Grupo.Key,
                                                                      VarTotal = Grupo.Count(x2 => x2.IdMsgUsuario > 0),
                                                                      VarObsFase = Grupo.Select(x3 => x3.ObsFase).ToList()[0].ToString(),
                                                                      VarVisualizaObsFase = varMostraObsFases,
                                                                  })
                                                                  .ToList();
                                // A new collection is built on each load, so the list is rebound
                                // rather than updated in place.
                                grupoporstatus = new ObservableCollection<ModelGrupoPorStatus>();
                                foreach (var table in consultagroupbyOrdem) {
                                    // Model para os grupos por Status
                                    var model = new ModelGrupoPorStatus {
                                        VarDescricaoFase = table.VarDescricaoFase,
                                        VarObsFase = table.VarObsFase,
                                        VarTotal = table.VarTotal,
                                        VarVisualizaObsFase = table.VarVisualizaObsFase,
                                    };
                                    try {
                                        grupoporstatus.Add(model);
                                    }
                                    catch (Exception ex) {
                                    }

                                }

                                // The bound list is replaced only once every group has been added.
                                lstAtendimentoPorStatus.ItemsSource = grupoporstatus;

                            }

                        }
                        else {
                            // On an HTTP error the list is emptied and the response body is shown
                            // as the alert text.
                            lstAtendimentoPorStatus.ItemsSource = Enumerable.Empty<TabelaMsgUsuarios>();
                            await DisplayAlert("PROBLEMA COM WEBSERVICE", await response2.Content.ReadAsStringAsync(), "OK");
                        }
                    }
                    catch (Exception ex) {
                        // Network, parsing or other errors inside the request also empty the list,
                        // and the exception message is shown.
                        lstAtendimentoPorStatus.ItemsSource = Enumerable.Empty<TabelaMsgUsuarios>();
                        await DisplayAlert("Falhou !!!", ex.Message, "OK");
                    }
                    // Reached after success and after both error paths.
                    popupLoadingView.IsVisible = false;
                    activityIndicator.IsRunning = false;
                    popupMenu1.IsVisible = true;
                    popUpLista.IsVisible = true;

                    break;

                // Offline: nothing is queried and the list keeps its previous contents.
                case "N":
                    // INTERNET OFFLINE
                    popupLoadingView.IsVisible = false;
                    activityIndicator.IsRunning = false;
                    popupMenu1.IsVisible = true;
                    popUpLista.IsVisible = true;

                    break;
            }
        }

        /// <summary>
        /// Fills lstConsultaSimples with every non-excluded attendance matching the filter, newest
        /// first, and shows the total in LblTotalAtendimentos.
        /// </summary>
        public async void LoadDataConsultaSimples() {

            // Same flow as the status loader. "S" queries and "N" only restores the screen after
            // the awaited offline alert.
            string FazConsulta = "S";

            if (Connectivity.NetworkAccess != NetworkAccess.Internet) {
                FazConsulta = "N";
                await DisplayAlert("INTERNET OFFLINE", "VOCÊ ESTÁ SEM CONEXÃO COM A INTERNET!, NÃO SERÁ EFETUADO O FILTRO DE DADOS.", "OK");
            }

            switch (FazConsulta) {

                case "S":
                    popupMenu1.IsVisible = false;
                    popupFiltroView.IsVisible = false;
                    popUpLista.IsVisible = false;
                    activityIndicator.IsRunning = true;
                    popupLoadingView.IsVisible = true;

                    string dataIncial = txtDataIncial.Date.Year.ToString() + "-" + txtDataIncial.Date.Month.ToString() + "-" + txtDataIncial.Date.Day.ToString();
                    string dataFinal = txtDataFinal.Date.Year.ToString() + "-" + txtDataFinal.Date.Month.ToString() + "-" + txtDataFinal.Date.Day.ToString();
                    // Unlike the status view, this filter applies directly to each message row, so
                    // each matching message is listed, not only a client's latest.
                    ProcuraFiltroAtendimentosPadrao = "tbMSG.`status`<>'EXCLUIDO'";
                    if (CorretorSelecionadoNoFiltro != "<TODOS>") {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Para`=@corretor";
                    }

                    if (VarEquipe != "<TODOS>") {
                        // The team is read from the usuario row joined on the message's Para name,
                        // not from a column of the message itself.
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbUSU.`Equipe`=@equipe";
                    }

                    string TelefonePesquisa = TxtFiltroTelefone.Text.Trim();
                    if (TelefonePesquisa != "") {
                        // The typed digits match anywhere in any of the three phone columns.
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND (tbMSG.`Telefone para Retorno` LIKE CONCAT('%', @telefone, '%') OR tbMSG.`telefone_retorno2` LIKE CONCAT('%', @telefone, '%') OR tbMSG.`telefone_retorno3` LIKE CONCAT('%', @telefone, '%')) ";
                    }

                    if (TxtFiltroNomeCliente.Text.ToString() != "") {
                        ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Nome Cliente` LIKE CONCAT('%', @nome, '%')";
                    }

                    // Sector and send-date range are always applied. The return date is not
                    // considered here.
                    ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.SETOR =@setor";
                    ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Data e Hora do Envio` BETWEEN '" + dataIncial + " 00:00:00' AND '" + dataFinal + " 23:59:59'";

                    // A typed id discards the sector, date, team, phone and name conditions built
                    // above and searches for that one non-excluded message.
                    if (TxtFiltroId.Text.Trim() != "") {
                        ProcuraFiltroAtendimentosPadrao = "tbMSG.`status`<>'EXCLUIDO' AND tbMSG.id = @id";
                        if (CorretorSelecionadoNoFiltro != "<TODOS>") {
                            ProcuraFiltroAtendimentosPadrao = ProcuraFiltroAtendimentosPadrao + " AND tbMSG.`Para`=@corretor";
                        }

                    }


                    // Column aliases must match the properties of TabelaMsgUsuarios2 for
                    // Newtonsoft.Json to fill them.
                    string Query1 = "SELECT tbMSG.id as IdMsgUsuario,tbMSG.`De`,tbMSG.`Data e Hora do Envio` as data_envio,tbMSG.`Para`,tbClientes.`NOMEFIR` as NomeCliente,tbMSG.`MSG` as Msg,tbMSG.`Acesso`,tbMSG.`perfil_imovel`,tbMSG.`origem_perfil`";
                    Query1 += " , CONCAT(IFNULL(tbMSG.`Telefone Para Retorno`, ''), '/', IFNULL(tbMSG.`telefone_retorno2`, ''), '/', IFNULL(tbMSG.`telefone_retorno3`, '')) As `telefones_retorno`";
                    Query1 += " ,tbMSG.`Telefone Para Retorno` as Telefone1, tbMSG.telefone_retorno2 as Telefone2, tbMSG.telefone_retorno3 as Telefone3";
                    Query1 += " ,if(tbMSG.`Telefone Para Retorno` = '' OR tbMSG.`Telefone Para Retorno` IS NULL, 'false','true') as Telefone1Visivel";
                    Query1 += " ,if(tbMSG.telefone_retorno2 = '' OR tbMSG.telefone_retorno2 IS NULL, 'false','true') as Telefone2Visivel";
                    Query1 += " ,if(tbMSG.telefone_retorno3 = '' OR tbMSG.telefone_retorno3 IS NULL, 'false','true') as Telefone3Visivel";
                    Query1 += " ,tbMSG.`email_cliente`, tbMSG.meio_contato as MeioContato";
                    Query1 += " ,if(tbMSG.MSG = '' OR tbMSG.MSG IS NULL, 'false','true') as MsgVisivel";
                    Query1 += " ,tbMSG.`codigo_imovel`,if(tbMSG.codigo_imovel = '' OR tbMSG.codigo_imovel IS NULL, 'false','true') as CodigoImovelVisivel";
                    Query1 += " ,if(tbMSG.email_cliente = '' OR tbMSG.email_cliente IS NULL, 'false','true') as EmailVisivel";
                    Query1 += " ,tbMSG.`Data Retorno` as DataRetorno,tbMSG.`gerente`,IF(tbMSG.regra3 = 'S', 'REGRA 3', '') as Regra3,if (tbMSG.SETOR = 'CORRETAGEM','VENDA','LOCAÇÃO') as Setor";
                    Query1 += " , tbMSG.`Status do Retorno` as status_retorno,tbMSG.`perfil_imovel` as PerfilImovel,tbMSG.`origem_perfil` as OrigemPerfil,CONCAT(tbMSG.`perfil_imovel`, ' ', tbMSG.`origem_perfil`) as PerfilEOrigem, if(isnull(tbMSG.id_clientes),0,tbMSG.id_clientes) as id_clientes";
                    // Days since the return date, or since the send date when there is no return
                    // date.
                    Query1 += " ,DATEDIFF(now(), IF(ISNULL(tbMSG.`Data Retorno`), tbMSG.`Data e Hora do Envio`,tbMSG.`Data Retorno`)) as DiasSemRetorno,tbUSU.equipe as Equipe";

                    Query1 += " from `msg_usuarios` tbMSG";
                    // Joins the newest repique_clientes row recorded for this message id.
                    Query1 += " LEFT JOIN repique_clientes tbRepique ON tbRepique.id = (SELECT max(tbRepique2.id) AS maxidrepique FROM `repique_clientes` tbRepique2 WHERE tbMSG.id = tbRepique2.id_ficha GROUP BY tbRepique2.id_ficha ) ";
                    Query1 += " LEFT JOIN  `clientes` tbClientes ON tbClientes.`CODIGO`= tbMSG.`id_clientes`";
                    Query1 += " LEFT JOIN  `usuario` tbUSU ON tbUSU.`Nome do Usuario`= tbMSG.`Para`";
                    Query1 += " WHERE " + ProcuraFiltroAtendimentosPadrao;


                    var parametros2 = new List<KeyValuePair<string, string>>();
                    parametros2.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
                    parametros2.Add(new KeyValuePair<string, string>("User", User ?? ""));
                    parametros2.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
                    parametros2.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
                    parametros2.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
                    parametros2.Add(new KeyValuePair<string, string>("Query", Query1));
                    parametros2.Add(new KeyValuePair<string, string>("Parametros", ParametrosFiltro()));

                    try {
                        using HttpClient httpClient2 = new HttpClient();
                        httpClient2.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                        var content2 = new FormUrlEncodedContent(parametros2);
                        using var response2 = await httpClient2.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", content2);
                        if (response2.IsSuccessStatusCode) {
                            var json2 = response2.Content.ReadAsStringAsync().Result;
                            

                            // On an HTTP success the body is expected to be a JSON array. A null
                            // result falls through to the empty-list message below.
                            tabelamsgusuario2 = JsonConvert.DeserializeObject<ObservableCollection<TabelaMsgUsuarios2>>(json2);


                            if (tabelamsgusuario2 != null) {
                                // Sorting is done on the client by send date, newest first, since
                                // the query has no ORDER BY. The result is a lazy sequence,
                                // re-evaluated when it is counted and when the list reads it.
                                var tableSaida = tabelamsgusuario2.OrderByDescending(table1 => table1.data_envio);
                                lstConsultaSimples.ItemsSource = tableSaida;
                                // An empty array still takes this branch and shows a total of 0,
                                // with the happy image.
                                LblTotalAtendimentos.Text = "Total de " + tableSaida.Count() + " atendimento(s)";
                                ImagemTituloConsultaSimples.Source = "feliz36.png";
                            }
                            else {
                                lstConsultaSimples.ItemsSource = Enumerable.Empty<TabelaMsgUsuarios2>();
                                LblTotalAtendimentos.Text = "Nenhum atendimento foi realizado!!";
                                ImagemTituloConsultaSimples.Source = "chorando36.png";
                            }

                        }
                        else {
                            // An HTTP error empties the list, sets the empty-state label and
                            // image, and shows the response body.
                            lstConsultaSimples.ItemsSource = Enumerable.Empty<TabelaMsgUsuarios2>();
                            LblTotalAtendimentos.Text = "Nenhum atendimento foi realizado!!";
                            ImagemTituloConsultaSimples.Source = "chorando36.png";
                            await DisplayAlert("PROBLEMA COM WEBSERVICE", await response2.Content.ReadAsStringAsync(), "OK");
                        }
                    }
                    catch (Exception ex) {
                        // Any exception inside the request also leads to the empty state, and its
                        // message is shown.
                        lstConsultaSimples.ItemsSource = Enumerable.Empty<TabelaMsgUsuarios2>();
                        LblTotalAtendimentos.Text = "Nenhum atendimento foi realizado!!";
                        ImagemTituloConsultaSimples.Source = "chorando36.png";
                        await DisplayAlert("Falhou !!!", ex.Message, "OK");
                    }
                    AgrupandoAtendimentosTotaisSinteticos();
                    popupLoadingView.IsVisible = false;
                    activityIndicator.IsRunning = false;
                    // Unlike the status loader, this one explicitly closes the filter panel again
                    // after the list is restored.
                    popupMenu1.IsVisible = true;
                    popUpLista.IsVisible = true;
                    popupFiltroView.IsVisible = false;

                    break;

                // Offline: the list keeps its previous contents and only the screen state is
                // restored.
                case "N":
                    AgrupandoAtendimentosTotaisSinteticos();
                    popupLoadingView.IsVisible = false;
                    activityIndicator.IsRunning = false;
                    popupMenu1.IsVisible = true;
                    popUpLista.IsVisible = true;
                    popupFiltroView.IsVisible = false;
                    break;
            }

        }

        private void AgrupandoAtendimentosTotaisSinteticos() {
        }
    }
}
