/*
 * Shows today's broker queues for the LOCAÇÃO and CORRETAGEM sectors, each as a list grouped by
 * queue with three per-sector totals, and refreshes them every five seconds. The constructor reads
 * connection settings and the user's sector access from the application properties, shows only the
 * sections that access names, and loads them. LoadFilaCorretoresLocacao and
 * LoadFilaCorretoresVenda each post a SQL query to a web service, rebuild their collection and
 * list, fill their buttons and add to the page-wide totals. StartTime1 repeats those loads on a
 * timer that OnAppearing restarts and OnDisappearing retires through TimerAtual.
 */
using ImoCorretor.Classes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilaCorretores : ContentPage
    {
        /// <summary>
        /// Page-wide counts summed over the rows of each sector response since the last reset; each
        /// timer tick zeroes them before reloading, and the constructor's first loads start from
        /// their initial zero.
        /// </summary>
        public int TotalGeralNormais = 0;
        public int TotalGeralRegra3 = 0;
        public int TotalGeralBola = 0;


        /// <summary>
        /// Rows of the CORRETAGEM queue from the latest response; each load assigns a new
        /// collection rather than clearing it, so the setter's change notification fires on every
        /// reload.
        /// </summary>
        public ObservableCollection<CamposFilaCorretores> ItensListagemFilaVenda
        {
            get { return itenslistagemfilavenda; }
            set
            {
                itenslistagemfilavenda = value;
                OnPropertyChanged("ItensListagemFilaVenda");
            }
        }
        private ObservableCollection<CamposFilaCorretores> itenslistagemfilavenda;

        /// <summary>
        /// Rows of the LOCAÇÃO queue, replaced on each load in the same way as the CORRETAGEM
        /// collection.
        /// </summary>
        public ObservableCollection<CamposFilaCorretores> ItensListagemFilaLocacao
        {
            get { return itenslistagemfilalocacao; }
            set
            {
                itenslistagemfilalocacao = value;
                OnPropertyChanged("ItensListagemFilaLocacao");
            }
        }
        private ObservableCollection<CamposFilaCorretores> itenslistagemfilalocacao;

        /// <summary>
        /// Connection settings and the user's sector access text; they stay empty when the
        /// application properties lack ServerMysql, and each load sends them as form fields.
        /// </summary>
        public string Host = "";
        public string User = "";
        public string Pass = "";
        public string Database = "";
        public string UsuarioLogadoSetoresAcesso = "";

        public FilaCorretores()
        {
            InitializeComponent();

            // Only ServerMysql is checked; the other four keys are then read through the indexer,
            // so each must also exist or the lookup throws.
            if (Application.Current.Properties.ContainsKey("ServerMysql"))
            {
                Host = Application.Current.Properties["ServerMysql"]?.ToString() ?? "";
                User = Application.Current.Properties["UserMysql"]?.ToString() ?? "";
                Pass = Application.Current.Properties["PassMysql"]?.ToString() ?? "";
                Database = Application.Current.Properties["DatabaseMysql"]?.ToString() ?? "";
                UsuarioLogadoSetoresAcesso = Application.Current.Properties["UsuarioLogadoSetoresAcesso"]?.ToString() ?? "";
            }

            // Both sections start hidden; each test below turns on only the sections it names, so
            // an empty access text leaves both hidden and loads nothing.
            stkVenda.IsVisible = false;
            stkLocacao.IsVisible = false;

            // These are substring tests, so an access text naming several sectors shows and loads
            // each of them.
            if (UsuarioLogadoSetoresAcesso.IndexOf("LOCAÇÃO") >= 0)
            {
                stkLocacao.IsVisible = true;
                LoadFilaCorretoresLocacao();
            }
            if (UsuarioLogadoSetoresAcesso.IndexOf("VENDA") >= 0)
            {
                stkVenda.IsVisible = true;
                LoadFilaCorretoresVenda();
            }
            if (UsuarioLogadoSetoresAcesso.IndexOf("TODOS") >= 0)
            {
                stkLocacao.IsVisible = true;
                stkVenda.IsVisible = true;
                LoadFilaCorretoresVenda();
                LoadFilaCorretoresLocacao();
            }

            // Starts the first refresh timer; OnAppearing starts another that retires it: the
            // constructor makes TimerAtual 1, OnAppearing makes it 2, and timer 1 returns false on
            // its first tick.
            StartTime1();
        }

        // Each start of the refresh timer gets a new number; a timer whose number is no longer
        // the current one stops. The page stops its timer while hidden and starts one on showing.
        private int TimerAtual = 0;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            StartTime1();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // With TimerAtual at 2, it becomes 3 and timer 2 stops at its next tick, until
            // OnAppearing starts timer 4.
            TimerAtual++;
        }

        private void StartTime1()
        {
            // The closure captures this start's number, so the callback can tell whether a newer
            // start or a disappearance has happened since.
            int timer = ++TimerAtual;
            // Device.StartTimer keeps calling the callback every five seconds while it returns
            // true and stops once it returns false.
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                if (timer != TimerAtual)
                {
                    return false;
                }

                // Zeroed before the loads so the page-wide totals count only this tick's
                // responses; the loads add to them when their responses arrive, after this
                // callback has returned.
                TotalGeralNormais = 0;
                TotalGeralRegra3 = 0;
                TotalGeralBola = 0;

                if (UsuarioLogadoSetoresAcesso.IndexOf("LOCAÇÃO") >= 0)
                {
                    LoadFilaCorretoresLocacao();
                }
                if (UsuarioLogadoSetoresAcesso.IndexOf("VENDA") >= 0)
                {
                    LoadFilaCorretoresVenda();
                }
                if (UsuarioLogadoSetoresAcesso.IndexOf("TODOS") >= 0)
                {
                    LoadFilaCorretoresVenda();
                    LoadFilaCorretoresLocacao();
                }

                return true;
            });
        }

        /// <summary>
        /// The caller cannot await this method, so the constructor and each tick go on while the
        /// request is in flight, and failures end in the catch instead of reaching the caller.
        /// </summary>
        public async void LoadFilaCorretoresLocacao()
        {
            // Today's date as year-month-day with no zero padding, so a single-digit month or day
            // stays one digit; both bounds of each BETWEEN use it, with 00:00:00 and 23:59:59
            // appended, to count only today's records.
            string agora1 = DateTime.Now.Date.Year.ToString()+"-"+ DateTime.Now.Date.Month.ToString() + "-" + DateTime.Now.Date.Day.ToString();
            string agora2 = DateTime.Now.Date.Year.ToString() + "-" + DateTime.Now.Date.Month.ToString() + "-" + DateTime.Now.Date.Day.ToString();

            // One row per entry of fila_corretores in the LOCAÇÃO sector, ordered by queue,
            // position and id, with three correlated counts of that broker's records today in the
            // same sector and queue: messages with regra3 'N', messages with regra3 'S', and
            // bola_atendimento rows. The aliases match the CamposFilaCorretores property names so
            // the JSON rows deserialize into them.
            string query = "SELECT tbFILA.setor as Setor, tbFILA.nome_usuario as Corretor, tbFILA.fila as DescricaoFila, tbFILA.posicao as Posicao";
            query += ", (SELECT COUNT(tbMSG1.id) as t1";
            query += " FROM `msg_usuarios` tbMSG1";
            query += " WHERE tbMSG1.setor=tbFILA.`setor` AND tbMSG1.fila_corretor=tbFILA.`fila` AND tbMSG1.`Data e Hora do Envio` BETWEEN '" + agora1 + " 00:00:00' AND '" + agora2 + " 23:59:59' AND tbMSG1.Para=tbFILA.nome_usuario AND tbMSG1.regra3='N'";
            query += " ) as TotalAtendimentosNormais";
            query += ", (SELECT COUNT(tbMSG1.id) as t1";
            query += " FROM `msg_usuarios` tbMSG1";
            query += " WHERE tbMSG1.setor=tbFILA.`setor` AND tbMSG1.fila_corretor=tbFILA.`fila` AND tbMSG1.`Data e Hora do Envio` BETWEEN '" + agora1 + " 00:00:00' AND '" + agora2 + " 23:59:59' AND tbMSG1.Para=tbFILA.nome_usuario AND tbMSG1.regra3='S'";
            query += " ) as TotalAtendimentosRegra3";
            query += ", (SELECT COUNT(tbBOLA.id) as t1";
            query += " FROM `bola_atendimento` tbBOLA";
            query += " WHERE tbBOLA.setor=tbFILA.`setor` AND tbBOLA.fila=tbFILA.`fila` AND tbBOLA.`data_hora` BETWEEN '" + agora1 + " 00:00:00' AND '" + agora2 + " 23:59:59' AND tbBOLA.nome_usuario=tbFILA.nome_usuario";
            query += " ) as TomouBola";
            query += " FROM `fila_corretores` tbFILA WHERE tbFILA.`setor`='LOCAÇÃO' ORDER BY tbFILA.`fila`,tbFILA.`posicao`,tbFILA.`id`";

            // Totals for this sector alone, shown in its three buttons.
            int TotalNormais = 0;
            int TotalRegra3 = 0;
            int TotalBola = 0;

            // Form fields posted to ConsultasGenericas.php: the connection settings, the query
            // type and the SQL text, with null settings sent as empty strings.
            var tabela = new List<KeyValuePair<string, string>>();
            tabela.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
            tabela.Add(new KeyValuePair<string, string>("User", User ?? ""));
            tabela.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
            tabela.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
            tabela.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
            tabela.Add(new KeyValuePair<string, string>("Query", query));

            try
            {
                // A new client per call, disposed when the try block is left.
                using var cliente = new HttpClient();
                cliente.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var cont = new FormUrlEncodedContent(tabela);
                using var response3 = await cliente.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", cont);
                if (response3.IsSuccessStatusCode)
                {
                    // The body is read with .Result after the awaited post and parsed as an array
                    // of rows; a JSON null body gives a null array.
                    var consulta = Newtonsoft.Json.JsonConvert.DeserializeObject<CamposFilaCorretores[]>(response3.Content.ReadAsStringAsync().Result);

                    // The collection is replaced before the null check, so a null result leaves an
                    // empty list and returns before the buttons are touched.
                    ItensListagemFilaLocacao = new ObservableCollection<CamposFilaCorretores>();
                    if (consulta == null)
                    {
                        lstViewFilaLocacao.ItemsSource = (from c in ItensListagemFilaLocacao orderby c.Posicao group c by c.DescricaoFila into descricaofila select new Group<string, CamposFilaCorretores>(descricaofila.Key, descricaofila.ToList())).ToList();
                        return;
                    }

                    foreach (var item in consulta)
                    {
                        var addCamposFilaCorretores = new CamposFilaCorretores();
                        addCamposFilaCorretores.Setor = item.Setor;
                        addCamposFilaCorretores.Corretor = item.Corretor;
                        addCamposFilaCorretores.DescricaoFila = item.DescricaoFila;
                        addCamposFilaCorretores.Posicao = item.Posicao;
                        addCamposFilaCorretores.TotalAtendimentosNormais = item.TotalAtendimentosNormais;
                        addCamposFilaCorretores.TotalAtendimentosRegra3 = item.TotalAtendimentosRegra3;
                        addCamposFilaCorretores.TomouBola = item.TomouBola;
                        ItensListagemFilaLocacao.Add(addCamposFilaCorretores);

                        // Each row adds to both this sector's totals and the page-wide totals;
                        // rows with 2 and 3 normal messages give a button text of 5 and add 5 to
                        // TotalGeralNormais.
                        TotalNormais += item.TotalAtendimentosNormais;
                        TotalRegra3 += item.TotalAtendimentosRegra3;
                        TotalBola += item.TomouBola;

                        TotalGeralNormais += item.TotalAtendimentosNormais;
                        TotalGeralRegra3 += item.TotalAtendimentosRegra3;
                        TotalGeralBola += item.TomouBola;

                    }
                    btn1TotalLocacao.Text = TotalNormais.ToString();
                    btn2TotalLocacao.Text = TotalRegra3.ToString();
                    btn3TotalLocacao.Text = TotalBola.ToString();

                    // Rows are sorted by Posicao before grouping by queue, and LINQ grouping keeps
                    // that order, so rows inside each queue run by position and queues appear in
                    // order of their lowest position: position 1 in queue B and 2 in queue A puts
                    // B first.
                    lstViewFilaLocacao.ItemsSource = (from c in ItensListagemFilaLocacao orderby c.Posicao group c by c.DescricaoFila into descricaofila select new Group<string, CamposFilaCorretores>(descricaofila.Key, descricaofila.ToList())).ToList();
                }
                else
                {
                    // A non-success status empties the list but leaves the buttons and the
                    // collection as they were.
                    lstViewFilaLocacao.ItemsSource = Enumerable.Empty<CamposFilaCorretores>();
                }
            }
            catch (System.Exception)
            {
                // Any failure in the request, parsing or UI updates ends here with an empty list,
                // while the buttons keep their last values.
                lstViewFilaLocacao.ItemsSource = Enumerable.Empty<CamposFilaCorretores>();
            }
        }


        public async void LoadFilaCorretoresVenda()
        {
            string agora1 = DateTime.Now.Date.Year.ToString() + "-" + DateTime.Now.Date.Month.ToString() + "-" + DateTime.Now.Date.Day.ToString();
            string agora2 = DateTime.Now.Date.Year.ToString() + "-" + DateTime.Now.Date.Month.ToString() + "-" + DateTime.Now.Date.Day.ToString();

            string query = "SELECT tbFILA.setor as Setor, tbFILA.nome_usuario as Corretor, tbFILA.fila as DescricaoFila, tbFILA.posicao as Posicao";
            query += ", (SELECT COUNT(tbMSG1.id) as t1";
            query += " FROM `msg_usuarios` tbMSG1";
            query += " WHERE tbMSG1.setor=tbFILA.`setor` AND tbMSG1.fila_corretor=tbFILA.`fila` AND tbMSG1.`Data e Hora do Envio` BETWEEN '" + agora1 + " 00:00:00' AND '" + agora2 + " 23:59:59' AND tbMSG1.Para=tbFILA.nome_usuario AND tbMSG1.regra3='N'";
            query += " ) as TotalAtendimentosNormais";
            query += ", (SELECT COUNT(tbMSG1.id) as t1";
            query += " FROM `msg_usuarios` tbMSG1";
            query += " WHERE tbMSG1.setor=tbFILA.`setor` AND tbMSG1.fila_corretor=tbFILA.`fila` AND tbMSG1.`Data e Hora do Envio` BETWEEN '" + agora1 + " 00:00:00' AND '" + agora2 + " 23:59:59' AND tbMSG1.Para=tbFILA.nome_usuario AND tbMSG1.regra3='S'";
            query += " ) as TotalAtendimentosRegra3";
            query += ", (SELECT COUNT(tbBOLA.id) as t1";
            query += " FROM `bola_atendimento` tbBOLA";
            query += " WHERE tbBOLA.setor=tbFILA.`setor` AND tbBOLA.fila=tbFILA.`fila` AND tbBOLA.`data_hora` BETWEEN '" + agora1 + " 00:00:00' AND '" + agora2 + " 23:59:59' AND tbBOLA.nome_usuario=tbFILA.nome_usuario";
            query += " ) as TomouBola";
            // The sector filter is the only difference from the LOCAÇÃO query, and it selects
            // CORRETAGEM rather than VENDA.
            query += " FROM `fila_corretores` tbFILA WHERE tbFILA.`setor`='CORRETAGEM' ORDER BY tbFILA.`fila`,tbFILA.`posicao`,tbFILA.`id`";

            int TotalNormais = 0;
            int TotalRegra3 = 0;
            int TotalBola = 0;

            var tabela = new List<KeyValuePair<string, string>>();
            tabela.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
            tabela.Add(new KeyValuePair<string, string>("User", User ?? ""));
            tabela.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
            tabela.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
            tabela.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
            tabela.Add(new KeyValuePair<string, string>("Query", query));

            try
            {
                using var cliente = new HttpClient();
                cliente.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var cont = new FormUrlEncodedContent(tabela);
                using var response3 = await cliente.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", cont);
                if (response3.IsSuccessStatusCode)
                {
                    var consulta = Newtonsoft.Json.JsonConvert.DeserializeObject<CamposFilaCorretores[]>(response3.Content.ReadAsStringAsync().Result);

                    // As in the LOCAÇÃO load, a null result leaves an empty list and returns
                    // before the buttons change.
                    ItensListagemFilaVenda = new ObservableCollection<CamposFilaCorretores>();
                    if (consulta == null)
                    {
                        lstViewFilaVenda.ItemsSource = (from c in ItensListagemFilaVenda orderby c.Posicao group c by c.DescricaoFila into descricaofila select new Group<string, CamposFilaCorretores>(descricaofila.Key, descricaofila.ToList())).ToList();
                        return;
                    }

                    foreach (var item in consulta)
                    {
                        var addCamposFilaCorretores = new CamposFilaCorretores();
                        addCamposFilaCorretores.Setor = item.Setor;
                        addCamposFilaCorretores.Corretor = item.Corretor;
                        addCamposFilaCorretores.DescricaoFila = item.DescricaoFila;
                        addCamposFilaCorretores.Posicao = item.Posicao;
                        addCamposFilaCorretores.TotalAtendimentosNormais = item.TotalAtendimentosNormais;
                        addCamposFilaCorretores.TotalAtendimentosRegra3 = item.TotalAtendimentosRegra3;
                        addCamposFilaCorretores.TomouBola = item.TomouBola;
                        ItensListagemFilaVenda.Add(addCamposFilaCorretores);

                        TotalNormais += item.TotalAtendimentosNormais;
                        TotalRegra3 += item.TotalAtendimentosRegra3;
                        TotalBola += item.TomouBola;
                        
                        // These page-wide totals are shared with the LOCAÇÃO load, so after a tick
                        // they hold the sum over every row of each response that arrived since the
                        // reset.
                        TotalGeralNormais += item.TotalAtendimentosNormais;
                        TotalGeralRegra3 += item.TotalAtendimentosRegra3;
                        TotalGeralBola += item.TomouBola;
                    }

                    btn1TotalVenda.Text = TotalNormais.ToString();
                    btn2TotalVenda.Text = TotalRegra3.ToString();
                    btn3TotalVenda.Text = TotalBola.ToString();

                    // Grouped and ordered the same way as the LOCAÇÃO list.
                    lstViewFilaVenda.ItemsSource = (from c in ItensListagemFilaVenda orderby c.Posicao group c by c.DescricaoFila into descricaofila select new Group<string, CamposFilaCorretores>(descricaofila.Key, descricaofila.ToList())).ToList();
                }
                else
                {
                    // A non-success status empties the list; the buttons keep their last values.
                    lstViewFilaVenda.ItemsSource = Enumerable.Empty<CamposFilaCorretores>();
                }
            }
            catch (System.Exception)
            {
                // Any failure here also empties the list without touching the buttons.
                lstViewFilaVenda.ItemsSource = Enumerable.Empty<CamposFilaCorretores>();
            }
        }
    }
}
