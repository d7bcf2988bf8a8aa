using ImoCorretor.Classes;
using Newtonsoft.Json;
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
  public partial class TotaisPorAtendimento : PaginaAtendimentos
  {
    /// <summary>
    /// Each bindable collection below raises OnPropertyChanged only through its property setter, so
    /// bindings refresh when a whole new collection is assigned; writing the backing field directly
    /// raises nothing.
    /// </summary>
    private ObservableCollection<ModelGrupoPorStatus> grupoporstatus;
    public ObservableCollection<ModelGrupoPorStatus> GrupoPorStatus
    {
      get
      {
        return grupoporstatus;
      }
      set
      {
        grupoporstatus = value;
        OnPropertyChanged(nameof(GrupoPorStatus));
      }
    }

    private ObservableCollection<Imovel> listaimoveisselecionado;
    public ObservableCollection<Imovel> ListaImoveisSelecionado
    {
      get
      {
        return listaimoveisselecionado;
      }
      set
      {
        listaimoveisselecionado = value;
        OnPropertyChanged(nameof(ListaImoveisSelecionado));
      }
    }

    private ObservableCollection<TabelaMsgUsuarios> tabelamsgusuario;
    public ObservableCollection<TabelaMsgUsuarios> TabelaMsgUsuario
    {
      get
      {
        return tabelamsgusuario;
      }
      set
      {
        tabelamsgusuario = value;
        OnPropertyChanged(nameof(TabelaMsgUsuario));
      }
    }




    private ObservableCollection<TabelaMsgUsuarios2> tabelamsgusuario2;
    public ObservableCollection<TabelaMsgUsuarios2> TabelaMsgUsuario2
    {
      get
      {
        return tabelamsgusuario2;
      }
      set
      {
        tabelamsgusuario2 = value;
        OnPropertyChanged(nameof(TabelaMsgUsuario2));
      }
    }





    private ObservableCollection<Atendimento> itenslistagematendimento;
    public ObservableCollection<Atendimento> ItensListagemAtendimento
    {
      get
      {
        return itenslistagematendimento;
      }
      set
      {
        itenslistagematendimento = value;
        OnPropertyChanged(nameof(ItensListagemAtendimento));
      }
    }



    private ObservableCollection<OpcaoVendaLocacao> varopcaovendalocacao;
    public ObservableCollection<OpcaoVendaLocacao> VarOpcaoVendaLocacao
    {
      get
      {
        return varopcaovendalocacao;
      }
      set
      {
        varopcaovendalocacao = value;
        OnPropertyChanged(nameof(VarOpcaoVendaLocacao));
      }
    }

    private ObservableCollection<OpcaoEquipe> varopcaoequipe;
    public ObservableCollection<OpcaoEquipe> VarOpcaoequipe
    {
      get
      {
        return varopcaoequipe;
      }
      set
      {
        varopcaoequipe = value;
        OnPropertyChanged(nameof(VarOpcaoequipe));
      }
    }

    private ObservableCollection<Corretores> listacorretores;
    public ObservableCollection<Corretores> ListaCorretores
    {
      get
      {
        return listacorretores;
      }
      set
      {
        listacorretores = value;
        OnPropertyChanged(nameof(ListaCorretores));
      }
    }
    public string CorretorSelecionadoNoFiltro = "<TODOS>";

    //FiltroParaAtendimentoInicial
    public string ProcuraFiltroAtendimentosPadrao = "";
    public string VarVisualizaObsFases = "S";
    /// <summary>
    /// The StartTime1 timer callback keeps running while this is anything other than "STOP".
    /// </summary>
    public string ModoTimer1 = "START";
    /// <summary>
    /// These connection values are sent as form fields with each web-service query built in this
    /// class.
    /// </summary>
    public string Host = "";
    public string User = "";
    public string Pass = "";
    public string Database = "";
    public string UsuarioLogadoSetoresAcesso = "";
    public string UsuarioLogado = "";
    public string UsuarioFuncao = "";
    public string VarSetor = "CORRETAGEM";
    public string VarEquipe = "<TODOS>";
    public string LinkFotosImovelSite = "";
    public string CampoParaComplementoLinkFotosSite = "";
    public OpcaoEquipe ItemEquipe0 = new OpcaoEquipe();
    public Corretores ItemCorretor0 = new Corretores();
    public TotaisPorAtendimento()
    {
      InitializeComponent();

      // Assigning the field rather than the property raises no PropertyChanged for
      // ListaImoveisSelecionado.
      listaimoveisselecionado = new ObservableCollection<Imovel>();

      // Replaces the selected-property collection with the instance sent under
      // "MsgSelecaoImoveis", again through the field, so no change notification is raised.
      MessagingCenter.Subscribe<ObservableCollection<Imovel>>(this, "MsgSelecaoImoveis",
      (message) =>
      {
        listaimoveisselecionado = message;

      });

      // The pending-count badge is hidden for 0 and otherwise shows the number; for example, a
      // Value of 3 makes the button visible with text "3".
      MessagingCenter.Subscribe<Message>(this, "AtendimentosPendentes",
      (message) =>
      {
        int varvaloratua = Convert.ToInt32(message.Value);
        if (varvaloratua == 0)
        {
          btnAvisoCliente.IsVisible = false;
          btnAvisoCliente.Text = "";
        }
        else
        {
          btnAvisoCliente.IsVisible = true;
          btnAvisoCliente.Text = varvaloratua.ToString();
        }
      });

      // The other connection keys are read only when "ServerMysql" exists, and the indexer throws
      // if any of them is absent.
      if (Application.Current.Properties.ContainsKey("ServerMysql"))
      {
        Host = Application.Current.Properties["ServerMysql"]?.ToString() ?? "";
        User = Application.Current.Properties["UserMysql"]?.ToString() ?? "";
        Pass = Application.Current.Properties["PassMysql"]?.ToString() ?? "";
        UsuarioLogado = Application.Current.Properties["Login"]?.ToString() ?? "";
        UsuarioLogadoSetoresAcesso = Application.Current.Properties["UsuarioLogadoSetoresAcesso"]?.ToString() ?? "";
        UsuarioFuncao = Application.Current.Properties["UsuarioFuncao"]?.ToString() ?? "";
        Database = Application.Current.Properties["DatabaseMysql"].ToString() ?? "";
      }

      if (Application.Current.Properties.ContainsKey("LinkFotosImovelSite"))
      {
        LinkFotosImovelSite = Application.Current.Properties["LinkFotosImovelSite"]?.ToString() ?? "";
      }

      if (Application.Current.Properties.ContainsKey("CampoParaComplementoLinkFotosSite"))
      {
        CampoParaComplementoLinkFotosSite = Application.Current.Properties["CampoParaComplementoLinkFotosSite"]?.ToString() ?? "";
      }


      // ValorSelecao holds the sector value stored for users, so "VENDA" maps to "CORRETAGEM", the
      // same value VarSetor defaults to and the SQL IF() turns back into "VENDA".
      varopcaovendalocacao = new ObservableCollection<OpcaoVendaLocacao>();
      OpcaoVendaLocacao itemvenda = new OpcaoVendaLocacao();
      itemvenda.ValorSelecao = "CORRETAGEM";
      itemvenda.TextoSelecao = "VENDA";
      itemvenda.ImageSelecao = "naoselecionado24.png";

      OpcaoVendaLocacao itemlocacao = new OpcaoVendaLocacao();
      itemlocacao.ValorSelecao = "LOCAÇÃO";
      itemlocacao.TextoSelecao = "LOCAÇÃO";
      itemlocacao.ImageSelecao = "naoselecionado24.png";

      varopcaovendalocacao.Add(itemvenda);
      varopcaovendalocacao.Add(itemlocacao);
      GradeOpcaoVendaLocacao.ItemsSource = varopcaovendalocacao;
      GradeOpcaoVendaLocacao.SelectedItem = itemvenda;

      // lista para CORRETORES
      ItemCorretor0.Login = "<TODOS>";
      ItemCorretor0.Setor = "<TODOS>";
      ItemCorretor0.ImageSelecao = "naoselecionado24.png";

      varopcaoequipe = new ObservableCollection<OpcaoEquipe>();
      ItemEquipe0.ValorSelecao = "<TODOS>";
      ItemEquipe0.TextoSelecao = "<TODOS>";
      ItemEquipe0.ImageSelecao = "naoselecionado24.png";

      OpcaoEquipe itemequipeA = new OpcaoEquipe();
      itemequipeA.ValorSelecao = "A";
      itemequipeA.TextoSelecao = "EQUIPE A";
      itemequipeA.ImageSelecao = "naoselecionado24.png";

      OpcaoEquipe itemequipeB = new OpcaoEquipe();
      itemequipeB.ValorSelecao = "B";
      itemequipeB.TextoSelecao = "EQUIPE B";
      itemequipeB.ImageSelecao = "naoselecionado24.png";


      varopcaoequipe.Add(ItemEquipe0);
      varopcaoequipe.Add(itemequipeA);
      varopcaoequipe.Add(itemequipeB);
      GradeOpcaoEquipe.ItemsSource = varopcaoequipe;
      GradeOpcaoEquipe.SelectedItem = ItemEquipe0;

      // The start date is today at midnight, and the final-date picker cannot go earlier than it.
      txtDataIncial.Date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
      txtDataFinal.MinimumDate = txtDataIncial.Date;

      //visibilidades
      if (UsuarioFuncao.Equals("CORRETOR"))
      {
        // A broker is tied to their own login, and the team and broker pickers are hidden so the
        // filter cannot be widened.
        CorretorSelecionadoNoFiltro = UsuarioLogado;
        VisualizaEquipe.IsVisible = false;
        VisualizaCorretores.IsVisible = false;
      }

      // A user limited to one sector has VarSetor forced to it and the operation picker hidden;
      // any other access value leaves the "CORRETAGEM" default and the picker visible.
      if (UsuarioLogadoSetoresAcesso.Equals("LOCAÇÃO"))
      {
        VarSetor = "LOCAÇÃO";
        VisualizaOperacao.IsVisible = false;
      }
      if (UsuarioLogadoSetoresAcesso.Equals("VENDA"))
      {
        VarSetor = "CORRETAGEM";
        VisualizaOperacao.IsVisible = false;
      }


      LimpaFiltro();

      //ListaDropFiltroCorretores
      LoadDataCorretores();

      // LoadDataCorretores is async void, so these loads begin before the broker list has arrived.
      LoadDataPorStatus();

      LoadDataConsultaSimples();

      LoadDataAtendimentosPorMeioContato();
      LoadDataAtendimentosPorCorretor();

      LoadDataAtendimentosPorRecepcionista();



      ModoTimer1 = "START";

    }


    /// <summary>
    /// The callback fires every 30 seconds, and returning false ends the timer, so setting
    /// ModoTimer1 to "STOP" takes effect at the next tick, up to 30 seconds later.
    /// </summary>
    void StartTime1()
    {
      Device.StartTimer(TimeSpan.FromSeconds(30), () =>
       {
         if (ModoTimer1 == "STOP")
         {
           return false;
         }
         return true;
       });
    }

    //ListaFiltroCorretores
    public void FiltraListaExistenteCorretores()
    {
      // The list stays null until LoadDataCorretores deserializes a response, and in that case
      // nothing is changed.
      if (listacorretores != null)
      {
        var item = listacorretores.OrderBy(c => c.Login);

        if (VarSetor != "<TODOS>")
        {
          item = item
             .Where(c => c.Setor == (VarSetor ?? "") || c.Login == "<TODOS>")
                .OrderBy(c => c.Login);
        }

        // The team filter stacks on the sector filter, so with VarSetor "CORRETAGEM" and VarEquipe
        // "A" only sales users in team A and the sentinel remain.
        if (VarEquipe != "<TODOS>")
        {
          item = item
             .Where(c => c.Equipe == (VarEquipe ?? "") || c.Login == "<TODOS>")
             .OrderBy(c => c.Login);
        }

        GradeCorretores.ItemsSource = item;
        GradeCorretores.SelectedItem = ItemCorretor0;

      }
    }

    //ListaFiltroCorretores
    public async void LoadDataCorretores()
    {

      // ISNULL keeps users with a NULL status, because in SQL a NULL compared with <> 'EXCLUIDO'
      // is neither true nor false and the row would be dropped.
      var condicao = "(tb1.`status`<>'EXCLUIDO' or ISNULL(tb1.status))";
      condicao = condicao + " AND (tb1.`Observacao` LIKE '%CORRETOR%' OR tb1.`Observacao` LIKE '%GERENTE%')";

      // The column aliases match Corretores property names so JsonConvert can map each row, and
      // LoginESetor reads, for example, "name - VENDA" for a CORRETAGEM user.
      var query = "SELECT 'naoselecionado24.png' as ImageSelecao, tb1.`equipe` as Equipe, tb1.`id` as Id, CONCAT(tb1.`Nome do Usuario`,' - ',IF(tb1.`Setor`='CORRETAGEM','VENDA',tb1.`Setor`)) as 'LoginESetor',tb1.`Nome do Usuario` as Login,tb1.`Setor` as Setor,tb1.`Observacao` as Funcao";
      query = query + " FROM `usuario` tb1";

      query = query + " WHERE " + condicao;

      // This server ordering is replaced by the OrderBy on Login in
      // FiltraListaExistenteCorretores.
      query = query + " ORDER BY tb1.Setor,tb1.`Nome do Usuario`";

      // The web service receives the connection fields, TipoConsulta "Generica" and the complete
      // SQL text as form-urlencoded fields.
      var nameValueCollection = new List<KeyValuePair<string, string>>();
      nameValueCollection.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
      nameValueCollection.Add(new KeyValuePair<string, string>("User", User ?? ""));
      nameValueCollection.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
      nameValueCollection.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
      nameValueCollection.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
      nameValueCollection.Add(new KeyValuePair<string, string>("Query", query));
      try
      {
        // A new HttpClient is created for this request and disposed when the method ends.
        using var httpClient = new HttpClient();
        httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        FormUrlEncodedContent content1 = new FormUrlEncodedContent(nameValueCollection);
        using HttpResponseMessage response1 = await httpClient.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", content1);

        // On a non-success status, the grid is emptied but listacorretores keeps its earlier
        // contents.
        if (response1.IsSuccessStatusCode)
        {
          string content2 = response1.Content.ReadAsStringAsync().Result;

          listacorretores = JsonConvert.DeserializeObject<ObservableCollection<Corretores>>(content2);
          if (listacorretores != null)
          {
            listacorretores.Add(ItemCorretor0);

            FiltraListaExistenteCorretores();
            GradeCorretores.SelectedItem = ItemCorretor0;
          }
        }
        else
        {
          GradeCorretores.ItemsSource = Enumerable.Empty<Corretores>();
        }
      }
      catch (Exception)
      {
        GradeCorretores.ItemsSource = Enumerable.Empty<Corretores>();
      }
    }
  }
}
