/*
 * Holds a set of criteria as mutable properties: strings, counts, doubles, yes/no flags and one
 * nullable date. It reports each change through INotifyPropertyChanged so that a bound view or
 * other listener can react. Every property except EnderecoCompleto stores its value in a private
 * backing field and then calls OnPropertyChanged with its own name. That method raises
 * PropertyChanged only when something has subscribed. No setter validates input, compares it with
 * the old value or touches another property, so every value changes on its own.
 */
using System;
using System.ComponentModel;

namespace ImoCorretor.Classes
{
    /// <summary>
    /// No setter checks whether the value actually changed, so assigning the same value twice
    /// raises PropertyChanged twice. A listener that does costly work per event should expect these
    /// repeats. A new instance holds the language defaults: null for every string and for the
    /// nullable date, 0 for every number and false for every flag.
    /// </summary>
    public class FiltrosParaLaudos : INotifyPropertyChanged
    {
		/// <summary>
		/// Backing field for Id. Unlike the other backing fields it has no underscore prefix. The
		/// getter and setter below are the only code in this class that reads or writes it.
		/// </summary>
		int id;
		public int Id
		{
			set
			{
				// The field is assigned before the event is raised, so a handler that reads Id
				// inside PropertyChanged already sees the new value. Raising first would hand
				// handlers the old one.
				id = value;
				// The name is passed as a string literal rather than through nameof. Renaming the
				// property without editing this text would leave listeners receiving a name that
				// no longer exists, and bound views would stop refreshing. The same holds for
				// every setter below.
				OnPropertyChanged("Id");
			}
			get
			{
				return id;
			}
		}
		string _Codigo;
		public string Codigo
		{
			set
			{
				_Codigo = value;
				OnPropertyChanged("Codigo");
			}
			get
			{
				return _Codigo;
			}
		}
		string _Operacao;
		public string Operacao
		{
			set
			{
				_Operacao = value;
				OnPropertyChanged("Operacao");
			}
			get
			{
				return _Operacao;
			}
		}
		/// <summary>
		/// This is the only auto-property here, and it raises no PropertyChanged. A view bound to
		/// it shows the value it read first and does not refresh after later sets. Nothing in this
		/// class builds it from Logradouro, Bairro or the other address parts.
		/// </summary>
		public string EnderecoCompleto { get; set; }
		string _Bairro;
		public string Bairro
		{
			set
			{
				_Bairro = value;
				OnPropertyChanged("Bairro");
			}
			get
			{
				return _Bairro;
			}
		}
		string _Cidade;
		public string Cidade
		{
			set
			{
				_Cidade = value;
				OnPropertyChanged("Cidade");
			}
			get
			{
				return _Cidade;
			}
		}
		string _Estado;
		public string Estado
		{
			set
			{
				_Estado = value;
				OnPropertyChanged("Estado");
			}
			get
			{
				return _Estado;
			}
		}
		string _Cep;
		public string Cep
		{
			set
			{
				_Cep = value;
				OnPropertyChanged("Cep");
			}
			get
			{
				return _Cep;
			}
		}
		string _Logradouro;
		public string Logradouro
		{
			set
			{
				_Logradouro = value;
				OnPropertyChanged("Logradouro");
			}
			get
			{
				return _Logradouro;
			}
		}
		string _endereco_numero;
		/// <summary>
		/// From here on, property names mix lower case and underscores. Each notification string
		/// copies its property name character for character, case included, because listeners match
		/// the reported name against the property name.
		/// </summary>
		public string endereco_numero
		{
			set
			{
				_endereco_numero = value;
				OnPropertyChanged("endereco_numero");
			}
			get
			{
				return _endereco_numero;
			}
		}
		string _endereco_bloco;
		public string endereco_bloco
		{
			set
			{
				_endereco_bloco = value;
				OnPropertyChanged("endereco_bloco");
			}
			get
			{
				return _endereco_bloco;
			}
		}
		string _endereco_apto;
		public string endereco_apto
		{
			set
			{
				_endereco_apto = value;
				OnPropertyChanged("endereco_apto");
			}
			get
			{
				return _endereco_apto;
			}
		}
		string _endereco_cobertura;
		public string endereco_cobertura
		{
			set
			{
				_endereco_cobertura = value;
				OnPropertyChanged("endereco_cobertura");
			}
			get
			{
				return _endereco_cobertura;
			}
		}
		string _endereco_sala;
		public string endereco_sala
		{
			set
			{
				_endereco_sala = value;
				OnPropertyChanged("endereco_sala");
			}
			get
			{
				return _endereco_sala;
			}
		}
		string _endereco_casa;
		public string endereco_casa
		{
			set
			{
				_endereco_casa = value;
				OnPropertyChanged("endereco_casa");
			}
			get
			{
				return _endereco_casa;
			}
		}
		string _endereco_loja;
		public string endereco_loja
		{
			set
			{
				_endereco_loja = value;
				OnPropertyChanged("endereco_loja");
			}
			get
			{
				return _endereco_loja;
			}
		}
		string _endereco_lote;
		public string endereco_lote
		{
			set
			{
				_endereco_lote = value;
				OnPropertyChanged("endereco_lote");
			}
			get
			{
				return _endereco_lote;
			}
		}
		string _endereco_quadra;
		public string endereco_quadra
		{
			set
			{
				_endereco_quadra = value;
				OnPropertyChanged("endereco_quadra");
			}
			get
			{
				return _endereco_quadra;
			}
		}
		string _endereco_outras_info;
		public string endereco_outras_info
		{
			set
			{
				_endereco_outras_info = value;
				OnPropertyChanged("endereco_outras_info");
			}
			get
			{
				return _endereco_outras_info;
			}
		}
		string _complemento;
		public string complemento
		{
			set
			{
				_complemento = value;
				OnPropertyChanged("complemento");
			}
			get
			{
				return _complemento;
			}
		}
		string _DescricaoImovel;
		public string DescricaoImovel
		{
			set
			{
				_DescricaoImovel = value;
				OnPropertyChanged("DescricaoImovel");
			}
			get
			{
				return _DescricaoImovel;
			}
		}
		string _Localizacao;
		public string Localizacao
		{
			set
			{
				_Localizacao = value;
				OnPropertyChanged("Localizacao");
			}
			get
			{
				return _Localizacao;
			}
		}
		string _Construtora;
		public string Construtora
		{
			set
			{
				_Construtora = value;
				OnPropertyChanged("Construtora");
			}
			get
			{
				return _Construtora;
			}
		}
		/// <summary>
		/// Stored as text, not as a number. Any string, including an empty or non-numeric one, is
		/// kept and announced exactly as given, and no conversion happens in this class.
		/// </summary>
		string _Idade;
		public string Idade
		{
			set
			{
				_Idade = value;
				OnPropertyChanged("Idade");
			}
			get
			{
				return _Idade;
			}
		}
		string _Vista;
		public string Vista
		{
			set
			{
				_Vista = value;
				OnPropertyChanged("Vista");
			}
			get
			{
				return _Vista;
			}
		}
		string _Sol;
		public string Sol
		{
			set
			{
				_Sol = value;
				OnPropertyChanged("Sol");
			}
			get
			{
				return _Sol;
			}
		}
		string _fachada;
		public string fachada
		{
			set
			{
				_fachada = value;
				OnPropertyChanged("fachada");
			}
			get
			{
				return _fachada;
			}
		}
		string _Pintura;
		public string Pintura
		{
			set
			{
				_Pintura = value;
				OnPropertyChanged("Pintura");
			}
			get
			{
				return _Pintura;
			}
		}
		string _ConservacaoGeral;
		public string ConservacaoGeral
		{
			set
			{
				_ConservacaoGeral = value;
				OnPropertyChanged("ConservacaoGeral");
			}
			get
			{
				return _ConservacaoGeral;
			}
		}
		string _Posicao;
		public string Posicao
		{
			set
			{
				_Posicao = value;
				OnPropertyChanged("Posicao");
			}
			get
			{
				return _Posicao;
			}
		}
		string _Gleba;
		public string Gleba
		{
			set
			{
				_Gleba = value;
				OnPropertyChanged("Gleba");
			}
			get
			{
				return _Gleba;
			}
		}
		string _Setor;
		public string Setor
		{
			set
			{
				_Setor = value;
				OnPropertyChanged("Setor");
			}
			get
			{
				return _Setor;
			}
		}
		/// <summary>
		/// Tipo, SubTipo and Categoria are independent strings. Changing Tipo neither clears nor
		/// checks SubTipo, so a caller that treats them as linked must keep them consistent itself.
		/// </summary>
		string _Tipo;
		public string Tipo
		{
			set
			{
				_Tipo = value;
				OnPropertyChanged("Tipo");
			}
			get
			{
				return _Tipo;
			}
		}
		string _SubTipo;
		public string SubTipo
		{
			set
			{
				_SubTipo = value;
				OnPropertyChanged("SubTipo");
			}
			get
			{
				return _SubTipo;
			}
		}
		string _Categoria;
		public string Categoria
		{
			set
			{
				_Categoria = value;
				OnPropertyChanged("Categoria");
			}
			get
			{
				return _Categoria;
			}
		}
		/// <summary>
		/// Money-like values here are binary doubles, so decimal amounts are not always exact. For
		/// example, 0.1 + 0.2 yields 0.30000000000000004, not 0.3, so comparing two computed
		/// amounts with == can fail.
		/// </summary>
		double _ValorSemTaxas;
		public double ValorSemTaxas
		{
			set
			{
				_ValorSemTaxas = value;
				OnPropertyChanged("ValorSemTaxas");
			}
			get
			{
				return _ValorSemTaxas;
			}
		}
		double _ValorIptu;
		public double ValorIptu
		{
			set
			{
				_ValorIptu = value;
				OnPropertyChanged("ValorIptu");
			}
			get
			{
				return _ValorIptu;
			}
		}
		double _ValorCondominio;
		public double ValorCondominio
		{
			set
			{
				_ValorCondominio = value;
				OnPropertyChanged("ValorCondominio");
			}
			get
			{
				return _ValorCondominio;
			}
		}
		/// <summary>
		/// Counts such as this one are plain ints with no bounds check, so negative values are
		/// stored as given. A default 0 and an explicit 0 look identical, so the value alone cannot
		/// show whether a caller ever set it.
		/// </summary>
		int _NumeroQuartos;
		public int NumeroQuartos
		{
			set
			{
				_NumeroQuartos = value;
				OnPropertyChanged("NumeroQuartos");
			}
			get
			{
				return _NumeroQuartos;
			}
		}
		/// <summary>
		/// A bool has no unset state. A new instance reads false, exactly as if false had been
		/// assigned, and each of the flags below behaves the same way.
		/// </summary>
		bool _QuartoReversivel;
		public bool QuartoReversivel
		{
			set
			{
				_QuartoReversivel = value;
				OnPropertyChanged("QuartoReversivel");
			}
			get
			{
				return _QuartoReversivel;
			}
		}
		bool _dependencia;
		public bool dependencia
		{
			set
			{
				_dependencia = value;
				OnPropertyChanged("dependencia");
			}
			get
			{
				return _dependencia;
			}
		}
		int _NumeroSalas;
		public int NumeroSalas
		{
			set
			{
				_NumeroSalas = value;
				OnPropertyChanged("NumeroSalas");
			}
			get
			{
				return _NumeroSalas;
			}
		}
		int _NumeroBanheiros;
		public int NumeroBanheiros
		{
			set
			{
				_NumeroBanheiros = value;
				OnPropertyChanged("NumeroBanheiros");
			}
			get
			{
				return _NumeroBanheiros;
			}
		}
		int _NumeroVarandas;
		public int NumeroVarandas
		{
			set
			{
				_NumeroVarandas = value;
				OnPropertyChanged("NumeroVarandas");
			}
			get
			{
				return _NumeroVarandas;
			}
		}
		bool _varandao;
		public bool varandao
		{
			set
			{
				_varandao = value;
				OnPropertyChanged("varandao");
			}
			get
			{
				return _varandao;
			}
		}
		/// <summary>
		/// Kept as a string, like Idade, so floor values carry no numeric order. Compared ordinally
		/// as text, "10" sorts before "9" because '1' precedes '9'.
		/// </summary>
		string _Andar;
		public string Andar
		{
			set
			{
				_Andar = value;
				OnPropertyChanged("Andar");
			}
			get
			{
				return _Andar;
			}
		}
		bool _Usado;
		public bool Usado
		{
			set
			{
				_Usado = value;
				OnPropertyChanged("Usado");
			}
			get
			{
				return _Usado;
			}
		}
		bool _andar_inteiro;
		public bool andar_inteiro
		{
			set
			{
				_andar_inteiro = value;
				OnPropertyChanged("andar_inteiro");
			}
			get
			{
				return _andar_inteiro;
			}
		}
		bool _ar_condicionado_central;
		public bool ar_condicionado_central
		{
			set
			{
				_ar_condicionado_central = value;
				OnPropertyChanged("ar_condicionado_central");
			}
			get
			{
				return _ar_condicionado_central;
			}
		}
		bool _armario_cozinha;
		public bool armario_cozinha
		{
			set
			{
				_armario_cozinha = value;
				OnPropertyChanged("armario_cozinha");
			}
			get
			{
				return _armario_cozinha;
			}
		}
		bool _armario_embutido;
		public bool armario_embutido
		{
			set
			{
				_armario_embutido = value;
				OnPropertyChanged("armario_embutido");
			}
			get
			{
				return _armario_embutido;
			}
		}
		bool _closet;
		public bool closet
		{
			set
			{
				_closet = value;
				OnPropertyChanged("closet");
			}
			get
			{
				return _closet;
			}
		}
		bool _deposito_privativo;
		public bool deposito_privativo
		{
			set
			{
				_deposito_privativo = value;
				OnPropertyChanged("deposito_privativo");
			}
			get
			{
				return _deposito_privativo;
			}
		}
		bool _geminada;
		public bool geminada
		{
			set
			{
				_geminada = value;
				OnPropertyChanged("geminada");
			}
			get
			{
				return _geminada;
			}
		}
		bool _despensa;
		public bool despensa
		{
			set
			{
				_despensa = value;
				OnPropertyChanged("despensa");
			}
			get
			{
				return _despensa;
			}
		}
		bool _escritorio;
		public bool escritorio
		{
			set
			{
				_escritorio = value;
				OnPropertyChanged("escritorio");
			}
			get
			{
				return _escritorio;
			}
		}
		bool _lareira;
		public bool lareira
		{
			set
			{
				_lareira = value;
				OnPropertyChanged("lareira");
			}
			get
			{
				return _lareira;
			}
		}
		bool _lavabo;
		public bool lavabo
		{
			set
			{
				_lavabo = value;
				OnPropertyChanged("lavabo");
			}
			get
			{
				return _lavabo;
			}
		}
		bool _meio_andar;
		public bool meio_andar
		{
			set
			{
				_meio_andar = value;
				OnPropertyChanged("meio_andar");
			}
			get
			{
				return _meio_andar;
			}
		}
		bool _quintal;
		public bool quintal
		{
			set
			{
				_quintal = value;
				OnPropertyChanged("quintal");
			}
			get
			{
				return _quintal;
			}
		}
		bool _sala_almoco;
		public bool sala_almoco
		{
			set
			{
				_sala_almoco = value;
				OnPropertyChanged("sala_almoco");
			}
			get
			{
				return _sala_almoco;
			}
		}
		bool _sala_jantar;
		public bool sala_jantar
		{
			set
			{
				_sala_jantar = value;
				OnPropertyChanged("sala_jantar");
			}
			get
			{
				return _sala_jantar;
			}
		}
		bool _wc_empregada;
		public bool wc_empregada
		{
			set
			{
				_wc_empregada = value;
				OnPropertyChanged("wc_empregada");
			}
			get
			{
				return _wc_empregada;
			}
		}
		bool _jardim;
		public bool jardim
		{
			set
			{
				_jardim = value;
				OnPropertyChanged("jardim");
			}
			get
			{
				return _jardim;
			}
		}
		bool _tv_cabo;
		public bool tv_cabo
		{
			set
			{
				_tv_cabo = value;
				OnPropertyChanged("tv_cabo");
			}
			get
			{
				return _tv_cabo;
			}
		}
		bool _telefone_no_imovel;
		public bool telefone_no_imovel
		{
			set
			{
				_telefone_no_imovel = value;
				OnPropertyChanged("telefone_no_imovel");
			}
			get
			{
				return _telefone_no_imovel;
			}
		}
		bool _lamina;
		public bool lamina
		{
			set
			{
				_lamina = value;
				OnPropertyChanged("lamina");
			}
			get
			{
				return _lamina;
			}
		}
		bool _lancamento;
		public bool lancamento
		{
			set
			{
				_lancamento = value;
				OnPropertyChanged("lancamento");
			}
			get
			{
				return _lancamento;
			}
		}
		bool _repasse;
		public bool repasse
		{
			set
			{
				_repasse = value;
				OnPropertyChanged("repasse");
			}
			get
			{
				return _repasse;
			}
		}
		bool _exclusividade;
		public bool exclusividade
		{
			set
			{
				_exclusividade = value;
				OnPropertyChanged("exclusividade");
			}
			get
			{
				return _exclusividade;
			}
		}
		/// <summary>
		/// Lower end of a pair with MetragemFinal. Nothing checks that it does not exceed
		/// MetragemFinal: setting 120 here and 80 there stores both unchanged and raises two
		/// separate events.
		/// </summary>
		double _MetragemInicial;
		public double MetragemInicial
		{
			set
			{
				_MetragemInicial = value;
				OnPropertyChanged("MetragemInicial");
			}
			get
			{
				return _MetragemInicial;
			}
		}
		/// <summary>
		/// Each end of the pair notifies on its own. A listener that recomputes from both ends runs
		/// once per end and may briefly see the new MetragemInicial alongside the old
		/// MetragemFinal.
		/// </summary>
		double _MetragemFinal;
		public double MetragemFinal
		{
			set
			{
				_MetragemFinal = value;
				OnPropertyChanged("MetragemFinal");
			}
			get
			{
				return _MetragemFinal;
			}
		}
		/// <summary>
		/// Same unchecked pair pattern as the metragem range. Both ends default to 0, so an
		/// untouched instance reads as the range 0 to 0.
		/// </summary>
		double _ValorImovelInicial;
		public double ValorImovelInicial
		{
			set
			{
				_ValorImovelInicial = value;
				OnPropertyChanged("ValorImovelInicial");
			}
			get
			{
				return _ValorImovelInicial;
			}
		}
		double _ValorImovelFinal;
		public double ValorImovelFinal
		{
			set
			{
				_ValorImovelFinal = value;
				OnPropertyChanged("ValorImovelFinal");
			}
			get
			{
				return _ValorImovelFinal;
			}
		}
		/// <summary>
		/// A separate double from the metragem pair; setting one never updates the other.
		/// </summary>
		double _area_interna;
		public double area_interna
		{
			set
			{
				_area_interna = value;
				OnPropertyChanged("area_interna");
			}
			get
			{
				return _area_interna;
			}
		}
		int _NumeroSuites;
		public int NumeroSuites
		{
			set
			{
				_NumeroSuites = value;
				OnPropertyChanged("NumeroSuites");
			}
			get
			{
				return _NumeroSuites;
			}
		}
		bool _permuta;
		public bool permuta
		{
			set
			{
				_permuta = value;
				OnPropertyChanged("permuta");
			}
			get
			{
				return _permuta;
			}
		}
		bool _financiamento_bancario;
		public bool financiamento_bancario
		{
			set
			{
				_financiamento_bancario = value;
				OnPropertyChanged("financiamento_bancario");
			}
			get
			{
				return _financiamento_bancario;
			}
		}
		bool _FGTS;
		public bool FGTS
		{
			set
			{
				_FGTS = value;
				OnPropertyChanged("FGTS");
			}
			get
			{
				return _FGTS;
			}
		}
		/// <summary>
		/// Free-text string that stays null until assigned. An empty string and null are stored and
		/// announced as two different values.
		/// </summary>
		string _ObservacoesCondicoesVenda;
		public string ObservacoesCondicoesVenda
		{
			set
			{
				_ObservacoesCondicoesVenda = value;
				OnPropertyChanged("ObservacoesCondicoesVenda");
			}
			get
			{
				return _ObservacoesCondicoesVenda;
			}
		}
		/// <summary>
		/// These flags are independent of one another, so any combination, including all of them
		/// true at once, is accepted.
		/// </summary>
		bool _seguro_fianca;
		public bool seguro_fianca
		{
			set
			{
				_seguro_fianca = value;
				OnPropertyChanged("seguro_fianca");
			}
			get
			{
				return _seguro_fianca;
			}
		}
		bool _fiador;
		public bool fiador
		{
			set
			{
				_fiador = value;
				OnPropertyChanged("fiador");
			}
			get
			{
				return _fiador;
			}
		}
		bool _deposito;
		public bool deposito
		{
			set
			{
				_deposito = value;
				OnPropertyChanged("deposito");
			}
			get
			{
				return _deposito;
			}
		}
		bool _titulo_capitalizacao;
		public bool titulo_capitalizacao
		{
			set
			{
				_titulo_capitalizacao = value;
				OnPropertyChanged("titulo_capitalizacao");
			}
			get
			{
				return _titulo_capitalizacao;
			}
		}
		string _obs_condicoes_locacao;
		public string obs_condicoes_locacao
		{
			set
			{
				_obs_condicoes_locacao = value;
				OnPropertyChanged("obs_condicoes_locacao");
			}
			get
			{
				return _obs_condicoes_locacao;
			}
		}
		/// <summary>
		/// Setting this flag to false does not clear saldo_divida, valor_mensal_divida,
		/// qtd_parcelas_restantes_divida or ultima_parcela_divida. Those keep their own values
		/// until each is set separately.
		/// </summary>
		bool _possui_divida;
		public bool possui_divida
		{
			set
			{
				_possui_divida = value;
				OnPropertyChanged("possui_divida");
			}
			get
			{
				return _possui_divida;
			}
		}
		double _saldo_divida;
		public double saldo_divida
		{
			set
			{
				_saldo_divida = value;
				OnPropertyChanged("saldo_divida");
			}
			get
			{
				return _saldo_divida;
			}
		}
		double _valor_mensal_divida;
		public double valor_mensal_divida
		{
			set
			{
				_valor_mensal_divida = value;
				OnPropertyChanged("valor_mensal_divida");
			}
			get
			{
				return _valor_mensal_divida;
			}
		}
		/// <summary>
		/// Nothing here is derived. With saldo_divida at 10000 and valor_mensal_divida at 500, this
		/// count still holds whatever the caller set, not 20.
		/// </summary>
		int _qtd_parcelas_restantes_divida;
		public int qtd_parcelas_restantes_divida
		{
			set
			{
				_qtd_parcelas_restantes_divida = value;
				OnPropertyChanged("qtd_parcelas_restantes_divida");
			}
			get
			{
				return _qtd_parcelas_restantes_divida;
			}
		}
		/// <summary>
		/// The only nullable value in the class. It stays null until assigned, and assigning null
		/// again still raises PropertyChanged. Readers must check HasValue before using Value.
		/// </summary>
		DateTime? _ultima_parcela_divida;
		public DateTime? ultima_parcela_divida
		{
			set
			{
				_ultima_parcela_divida = value;
				OnPropertyChanged("ultima_parcela_divida");
			}
			get
			{
				return _ultima_parcela_divida;
			}
		}
		int _NumeroVagas;
		public int NumeroVagas
		{
			set
			{
				_NumeroVagas = value;
				OnPropertyChanged("NumeroVagas");
			}
			get
			{
				return _NumeroVagas;
			}
		}
		string _NomeCondominio;
		public string NomeCondominio
		{
			set
			{
				_NomeCondominio = value;
				OnPropertyChanged("NomeCondominio");
			}
			get
			{
				return _NomeCondominio;
			}
		}
		string _NomeEdificio;
		public string NomeEdificio
		{
			set
			{
				_NomeEdificio = value;
				OnPropertyChanged("NomeEdificio");
			}
			get
			{
				return _NomeEdificio;
			}
		}
		string _ContatoCondominio;
		public string ContatoCondominio
		{
			set
			{
				_ContatoCondominio = value;
				OnPropertyChanged("ContatoCondominio");
			}
			get
			{
				return _ContatoCondominio;
			}
		}
		/// <summary>
		/// The name is used exactly as spelled, and its notification string must keep that same
		/// spelling.
		/// </summary>
		bool _Habetese;
		public bool Habetese
		{
			set
			{
				_Habetese = value;
				OnPropertyChanged("Habetese");
			}
			get
			{
				return _Habetese;
			}
		}
		bool _quadra_praia;
		public bool quadra_praia
		{
			set
			{
				_quadra_praia = value;
				OnPropertyChanged("quadra_praia");
			}
			get
			{
				return _quadra_praia;
			}
		}
		/// <summary>
		/// CentroTerreno and esquina are separate flags. Nothing stops both from being true at the
		/// same time.
		/// </summary>
		bool _CentroTerreno;
		public bool CentroTerreno
		{
			set
			{
				_CentroTerreno = value;
				OnPropertyChanged("CentroTerreno");
			}
			get
			{
				return _CentroTerreno;
			}
		}
		bool _predio_alto;
		public bool predio_alto
		{
			set
			{
				_predio_alto = value;
				OnPropertyChanged("predio_alto");
			}
			get
			{
				return _predio_alto;
			}
		}
		/// <summary>
		/// predio_alto and predio_baixo are not mutually exclusive. Setting one does not reset the
		/// other, so both can read true.
		/// </summary>
		bool _predio_baixo;
		public bool predio_baixo
		{
			set
			{
				_predio_baixo = value;
				OnPropertyChanged("predio_baixo");
			}
			get
			{
				return _predio_baixo;
			}
		}
		bool _campo_futebol;
		public bool campo_futebol
		{
			set
			{
				_campo_futebol = value;
				OnPropertyChanged("campo_futebol");
			}
			get
			{
				return _campo_futebol;
			}
		}
		bool _children_care;
		public bool children_care
		{
			set
			{
				_children_care = value;
				OnPropertyChanged("children_care");
			}
			get
			{
				return _children_care;
			}
		}
		bool _Churrasqueira;
		public bool Churrasqueira
		{
			set
			{
				_Churrasqueira = value;
				OnPropertyChanged("Churrasqueira");
			}
			get
			{
				return _Churrasqueira;
			}
		}
		bool _copa;
		public bool copa
		{
			set
			{
				_copa = value;
				OnPropertyChanged("copa");
			}
			get
			{
				return _copa;
			}
		}
		bool _esquina;
		public bool esquina
		{
			set
			{
				_esquina = value;
				OnPropertyChanged("esquina");
			}
			get
			{
				return _esquina;
			}
		}
		bool _vaga_visitante;
		public bool vaga_visitante
		{
			set
			{
				_vaga_visitante = value;
				OnPropertyChanged("vaga_visitante");
			}
			get
			{
				return _vaga_visitante;
			}
		}
		bool _frente_mar;
		public bool frente_mar
		{
			set
			{
				_frente_mar = value;
				OnPropertyChanged("frente_mar");
			}
			get
			{
				return _frente_mar;
			}
		}
		bool _hidromassagem;
		public bool hidromassagem
		{
			set
			{
				_hidromassagem = value;
				OnPropertyChanged("hidromassagem");
			}
			get
			{
				return _hidromassagem;
			}
		}
		bool _Piscina;
		public bool Piscina
		{
			set
			{
				_Piscina = value;
				OnPropertyChanged("Piscina");
			}
			get
			{
				return _Piscina;
			}
		}
		bool _PlayGround;
		public bool PlayGround
		{
			set
			{
				_PlayGround = value;
				OnPropertyChanged("PlayGround");
			}
			get
			{
				return _PlayGround;
			}
		}
		bool _portaria_24horas;
		public bool portaria_24horas
		{
			set
			{
				_portaria_24horas = value;
				OnPropertyChanged("portaria_24horas");
			}
			get
			{
				return _portaria_24horas;
			}
		}
		bool _quadra_squash;
		public bool quadra_squash
		{
			set
			{
				_quadra_squash = value;
				OnPropertyChanged("quadra_squash");
			}
			get
			{
				return _quadra_squash;
			}
		}
		bool _quadra_tenis;
		public bool quadra_tenis
		{
			set
			{
				_quadra_tenis = value;
				OnPropertyChanged("quadra_tenis");
			}
			get
			{
				return _quadra_tenis;
			}
		}
		bool _quadra_esportes;
		public bool quadra_esportes
		{
			set
			{
				_quadra_esportes = value;
				OnPropertyChanged("quadra_esportes");
			}
			get
			{
				return _quadra_esportes;
			}
		}
		bool _sala_ginastica;
		public bool sala_ginastica
		{
			set
			{
				_sala_ginastica = value;
				OnPropertyChanged("sala_ginastica");
			}
			get
			{
				return _sala_ginastica;
			}
		}
		bool _SalaoFesta;
		public bool SalaoFesta
		{
			set
			{
				_SalaoFesta = value;
				OnPropertyChanged("SalaoFesta");
			}
			get
			{
				return _SalaoFesta;
			}
		}
		bool _salao_jogos;
		public bool salao_jogos
		{
			set
			{
				_salao_jogos = value;
				OnPropertyChanged("salao_jogos");
			}
			get
			{
				return _salao_jogos;
			}
		}
		bool _Sauna;
		public bool Sauna
		{
			set
			{
				_Sauna = value;
				OnPropertyChanged("Sauna");
			}
			get
			{
				return _Sauna;
			}
		}
		bool _vestiario;
		public bool vestiario
		{
			set
			{
				_vestiario = value;
				OnPropertyChanged("vestiario");
			}
			get
			{
				return _vestiario;
			}
		}
		bool _circuito_tv_interno;
		public bool circuito_tv_interno
		{
			set
			{
				_circuito_tv_interno = value;
				OnPropertyChanged("circuito_tv_interno");
			}
			get
			{
				return _circuito_tv_interno;
			}
		}
		bool _seguranca;
		public bool seguranca
		{
			set
			{
				_seguranca = value;
				OnPropertyChanged("seguranca");
			}
			get
			{
				return _seguranca;
			}
		}
		bool _portao_eletronico;
		public bool portao_eletronico
		{
			set
			{
				_portao_eletronico = value;
				OnPropertyChanged("portao_eletronico");
			}
			get
			{
				return _portao_eletronico;
			}
		}
		bool _interfone;
		public bool interfone
		{
			set
			{
				_interfone = value;
				OnPropertyChanged("interfone");
			}
			get
			{
				return _interfone;
			}
		}
		bool _entrada_social;
		public bool entrada_social
		{
			set
			{
				_entrada_social = value;
				OnPropertyChanged("entrada_social");
			}
			get
			{
				return _entrada_social;
			}
		}
		bool _entrada_servico;
		public bool entrada_servico
		{
			set
			{
				_entrada_servico = value;
				OnPropertyChanged("entrada_servico");
			}
			get
			{
				return _entrada_servico;
			}
		}
		bool _em_construcao;
		public bool em_construcao
		{
			set
			{
				_em_construcao = value;
				OnPropertyChanged("em_construcao");
			}
			get
			{
				return _em_construcao;
			}
		}
		/// <summary>
		/// Proprietario and the contact strings that follow get no format checks. Phone or email
		/// text is stored exactly as given, whether empty, null or malformed.
		/// </summary>
		string _Proprietario;
		public string Proprietario
		{
			set
			{
				_Proprietario = value;
				OnPropertyChanged("Proprietario");
			}
			get
			{
				return _Proprietario;
			}
		}
		string _endereco_proprietario;
		public string endereco_proprietario
		{
			set
			{
				_endereco_proprietario = value;
				OnPropertyChanged("endereco_proprietario");
			}
			get
			{
				return _endereco_proprietario;
			}
		}
		string _ProprietarioTelefoneResidencial;
		public string ProprietarioTelefoneResidencial
		{
			set
			{
				_ProprietarioTelefoneResidencial = value;
				OnPropertyChanged("ProprietarioTelefoneResidencial");
			}
			get
			{
				return _ProprietarioTelefoneResidencial;
			}
		}
		string _ProprietarioTelefoneCelular;
		public string ProprietarioTelefoneCelular
		{
			set
			{
				_ProprietarioTelefoneCelular = value;
				OnPropertyChanged("ProprietarioTelefoneCelular");
			}
			get
			{
				return _ProprietarioTelefoneCelular;
			}
		}
		string _ProprietarioTelefoneComercial;
		public string ProprietarioTelefoneComercial
		{
			set
			{
				_ProprietarioTelefoneComercial = value;
				OnPropertyChanged("ProprietarioTelefoneComercial");
			}
			get
			{
				return _ProprietarioTelefoneComercial;
			}
		}
		string _ProprietarioEmail;
		public string ProprietarioEmail
		{
			set
			{
				_ProprietarioEmail = value;
				OnPropertyChanged("ProprietarioEmail");
			}
			get
			{
				return _ProprietarioEmail;
			}
		}
		string _ObsProprietario;
		public string ObsProprietario
		{
			set
			{
				_ObsProprietario = value;
				OnPropertyChanged("ObsProprietario");
			}
			get
			{
				return _ObsProprietario;
			}
		}
		/// <summary>
		/// Four separate string slots rather than a collection. Adding a fifth means adding another
		/// field, property and notification string in the same pattern.
		/// </summary>
		string _opcionista1;
		public string opcionista1
		{
			set
			{
				_opcionista1 = value;
				OnPropertyChanged("opcionista1");
			}
			get
			{
				return _opcionista1;
			}
		}
		string _opcionista2;
		public string opcionista2
		{
			set
			{
				_opcionista2 = value;
				OnPropertyChanged("opcionista2");
			}
			get
			{
				return _opcionista2;
			}
		}
		string _opcionista3;
		public string opcionista3
		{
			set
			{
				_opcionista3 = value;
				OnPropertyChanged("opcionista3");
			}
			get
			{
				return _opcionista3;
			}
		}
		string _opcionista4;
		public string opcionista4
		{
			set
			{
				_opcionista4 = value;
				OnPropertyChanged("opcionista4");
			}
			get
			{
				return _opcionista4;
			}
		}

		/// <summary>
		/// A field-like event that stays null until the first handler subscribes. Every notifying
		/// setter in the class raises it through OnPropertyChanged.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Protected and virtual, so a derived class can override it to add work around each
		/// notification. Handlers run synchronously on the setter's thread before the setter
		/// returns. If a handler throws, the exception leaves the setter after the backing field
		/// has already changed.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The event is null when nobody has subscribed. Without this check, the first setter
			// call on an unobserved instance would throw a NullReferenceException.
			if (PropertyChanged != null)
			{
				// The sender is this instance, and a new PropertyChangedEventArgs carrying only
				// the property name is created for every raise. Listeners must re-read the
				// property to get its new value.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
