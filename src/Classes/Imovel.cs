/*
 * Holds one record as a flat set of mutable values (strings, whole numbers, doubles, flags and
 * optional dates) and reports each change to listeners, such as data bindings, through
 * INotifyPropertyChanged. Almost every property pairs a private backing field with a setter that
 * first stores the value and then calls OnPropertyChanged with the property's own name.
 * OnPropertyChanged raises PropertyChanged only when a handler is attached. No setter validates,
 * converts or compares its input, and none touches any other field, so the object never enforces
 * relations between its values. Four auto-properties have no explicit backing field and raise
 * nothing when set.
 */
using System;
using System.ComponentModel;

namespace ImoCorretor.Classes
{
    /// <summary>
    /// Nothing in the class sets a starting value. A new instance therefore has every string and
    /// every nullable date null, every int and double zero, and every bool false. A false flag on a
    /// fresh object looks the same as one a user cleared. Equals and GetHashCode are not
    /// overridden, so instances compare by reference: two objects holding identical values are
    /// still different keys in a dictionary or set.
    /// </summary>
    public class Imovel : INotifyPropertyChanged
    {
        /// <summary>
        /// This is the only backing field without an underscore prefix. The event is still raised
        /// with the property name "Id", so listeners must match on that name, not on the field
        /// name.
        /// </summary>
        private int id;
        public int Id
        {
            get { return id; }
            // Every setter in the class follows this order: store first, notify second. A handler
            // that reads Id while handling the event therefore sees the new value; swapping the
            // two lines would show listeners the old one. The setter does not compare against the
            // current value, so assigning 5 to an Id that is already 5 still raises
            // PropertyChanged.
            set
            {
                id = value;
                // nameof yields the literal "Id" and follows the property through a refactoring
                // rename. The name sent to listeners therefore cannot drift from the real property
                // name, as a hand-typed string could.
                OnPropertyChanged(nameof(Id));
            }
        }

        /// <summary>
        /// Null and empty strings are stored as given. Nothing trims, normalizes case or replaces
        /// null with an empty string, so consumers must handle both.
        /// </summary>
        private string _Codigo;
        public string Codigo
        {
            get { return _Codigo; }
            // A PropertyChanged handler that assigns another property from inside the event causes
            // a nested event before this setter returns. Because no setter compares old and new
            // values, a handler that assigns the same property again without a guard recurses
            // without end.
            set
            {
                _Codigo = value;
                OnPropertyChanged(nameof(Codigo));
            }
        }

        /// <summary>
        /// Any text is accepted here. The class keeps no list of allowed values and does not change
        /// case, so two values that differ only in letter case stay distinct.
        /// </summary>
        private string _Operacao;
        public string Operacao
        {
            get { return _Operacao; }
            set
            {
                _Operacao = value;
                OnPropertyChanged(nameof(Operacao));
            }
        }

        /// <summary>
        /// EnderecoCompleto is an auto-property with no notification, so assigning it raises
        /// nothing and a bound view keeps its old text until it reads the property again. It is not
        /// computed from Logradouro, endereco_numero, Bairro, Cidade, Estado or Cep. Changing those
        /// leaves this value as it was, and setting this one does not split it into them.
        /// </summary>
        public string EnderecoCompleto { get; set; }

        private string _Bairro;
        public string Bairro
        {
            get { return _Bairro; }
            set
            {
                _Bairro = value;
                OnPropertyChanged(nameof(Bairro));
            }
        }

        /// <summary>
        /// Cidade and Estado are stored independently of each other and of Cep. No lookup or
        /// consistency check ties them together.
        /// </summary>
        private string _Cidade;
        public string Cidade
        {
            get { return _Cidade; }
            set
            {
                _Cidade = value;
                OnPropertyChanged(nameof(Cidade));
            }
        }

        private string _Estado;
        public string Estado
        {
            get { return _Estado; }
            set
            {
                _Estado = value;
                OnPropertyChanged(nameof(Estado));
            }
        }

        /// <summary>
        /// Cep is kept as text, not as a number. A value such as "00123" keeps both leading zeros,
        /// where an int would hold 123. Hyphens and spaces also pass through unchanged.
        /// </summary>
        private string _Cep;
        public string Cep
        {
            get { return _Cep; }
            set
            {
                _Cep = value;
                OnPropertyChanged(nameof(Cep));
            }
        }

        private string _Logradouro;
        public string Logradouro
        {
            get { return _Logradouro; }
            set
            {
                _Logradouro = value;
                OnPropertyChanged(nameof(Logradouro));
            }
        }

        /// <summary>
        /// endereco_numero is text, so an entry such as "12A" is kept as typed and never parsed as
        /// a number.
        /// </summary>
        private string _endereco_numero;
        public string endereco_numero
        {
            get { return _endereco_numero; }
            set
            {
                _endereco_numero = value;
                OnPropertyChanged(nameof(endereco_numero));
            }
        }

        /// <summary>
        /// The endereco_ fields from bloco through outras_info are separate slots. Any number of
        /// them can hold values at once, and setting one never clears another.
        /// </summary>
        private string _endereco_bloco;
        public string endereco_bloco
        {
            get { return _endereco_bloco; }
            set
            {
                _endereco_bloco = value;
                OnPropertyChanged(nameof(endereco_bloco));
            }
        }

        private string _endereco_apto;
        public string endereco_apto
        {
            get { return _endereco_apto; }
            set
            {
                _endereco_apto = value;
                OnPropertyChanged(nameof(endereco_apto));
            }
        }

        private string _endereco_cobertura;
        public string endereco_cobertura
        {
            get { return _endereco_cobertura; }
            set
            {
                _endereco_cobertura = value;
                OnPropertyChanged(nameof(endereco_cobertura));
            }
        }

        private string _endereco_sala;
        public string endereco_sala
        {
            get { return _endereco_sala; }
            set
            {
                _endereco_sala = value;
                OnPropertyChanged(nameof(endereco_sala));
            }
        }

        private string _endereco_casa;
        public string endereco_casa
        {
            get { return _endereco_casa; }
            set
            {
                _endereco_casa = value;
                OnPropertyChanged(nameof(endereco_casa));
            }
        }

        private string _endereco_loja;
        public string endereco_loja
        {
            get { return _endereco_loja; }
            set
            {
                _endereco_loja = value;
                OnPropertyChanged(nameof(endereco_loja));
            }
        }

        private string _endereco_lote;
        public string endereco_lote
        {
            get { return _endereco_lote; }
            set
            {
                _endereco_lote = value;
                OnPropertyChanged(nameof(endereco_lote));
            }
        }

        private string _endereco_quadra;
        public string endereco_quadra
        {
            get { return _endereco_quadra; }
            set
            {
                _endereco_quadra = value;
                OnPropertyChanged(nameof(endereco_quadra));
            }
        }

        private string _endereco_outras_info;
        public string endereco_outras_info
        {
            get { return _endereco_outras_info; }
            set
            {
                _endereco_outras_info = value;
                OnPropertyChanged(nameof(endereco_outras_info));
            }
        }

        /// <summary>
        /// complemento is independent of the endereco_ fields above, so the same text can be stored
        /// in both with no merging or deduplication.
        /// </summary>
        private string _complemento;
        public string complemento
        {
            get { return _complemento; }
            set
            {
                _complemento = value;
                OnPropertyChanged(nameof(complemento));
            }
        }

        /// <summary>
        /// The setter applies no length limit. Any cap has to be enforced wherever the value is
        /// saved or shown.
        /// </summary>
        private string _DescricaoImovel;
        public string DescricaoImovel
        {
            get { return _DescricaoImovel; }
            set
            {
                _DescricaoImovel = value;
                OnPropertyChanged(nameof(DescricaoImovel));
            }
        }

        /// <summary>
        /// Localizacao is a plain string. Nothing parses it into parts or checks it against the
        /// address fields above.
        /// </summary>
        private string _Localizacao;
        public string Localizacao
        {
            get { return _Localizacao; }
            set
            {
                _Localizacao = value;
                OnPropertyChanged(nameof(Localizacao));
            }
        }

        private string _Construtora;
        public string Construtora
        {
            get { return _Construtora; }
            set
            {
                _Construtora = value;
                OnPropertyChanged(nameof(Construtora));
            }
        }

        /// <summary>
        /// Idade is stored as text rather than a number, so ordering by it compares characters:
        /// "10" sorts before "9" because '1' precedes '9'. Arithmetic on it needs a parse, which
        /// can fail on non-numeric input.
        /// </summary>
        private string _Idade;
        public string Idade
        {
            get { return _Idade; }
            set
            {
                _Idade = value;
                OnPropertyChanged(nameof(Idade));
            }
        }

        /// <summary>
        /// Vista through Posicao are free-text strings with the same store-then-notify setter. None
        /// restricts its input to a fixed set of values.
        /// </summary>
        private string _Vista;
        public string Vista
        {
            get { return _Vista; }
            set
            {
                _Vista = value;
                OnPropertyChanged(nameof(Vista));
            }
        }

        private string _Sol;
        public string Sol
        {
            get { return _Sol; }
            set
            {
                _Sol = value;
                OnPropertyChanged(nameof(Sol));
            }
        }

        private string _fachada;
        public string fachada
        {
            get { return _fachada; }
            set
            {
                _fachada = value;
                OnPropertyChanged(nameof(fachada));
            }
        }

        private string _Pintura;
        public string Pintura
        {
            get { return _Pintura; }
            set
            {
                _Pintura = value;
                OnPropertyChanged(nameof(Pintura));
            }
        }

        private string _ConservacaoGeral;
        public string ConservacaoGeral
        {
            get { return _ConservacaoGeral; }
            set
            {
                _ConservacaoGeral = value;
                OnPropertyChanged(nameof(ConservacaoGeral));
            }
        }

        private string _Posicao;
        public string Posicao
        {
            get { return _Posicao; }
            set
            {
                _Posicao = value;
                OnPropertyChanged(nameof(Posicao));
            }
        }

        /// <summary>
        /// Gleba and Setor are independent strings. Nothing links them to Bairro or Cidade.
        /// </summary>
        private string _Gleba;
        public string Gleba
        {
            get { return _Gleba; }
            set
            {
                _Gleba = value;
                OnPropertyChanged(nameof(Gleba));
            }
        }

        private string _Setor;
        public string Setor
        {
            get { return _Setor; }
            set
            {
                _Setor = value;
                OnPropertyChanged(nameof(Setor));
            }
        }

        /// <summary>
        /// Tipo, SubTipo and Categoria are set separately. Changing Tipo does not clear or check
        /// SubTipo, so a caller that changes one must update the others itself if they have to
        /// agree.
        /// </summary>
        private string _Tipo;
        public string Tipo
        {
            get { return _Tipo; }
            set
            {
                _Tipo = value;
                OnPropertyChanged(nameof(Tipo));
            }
        }

        private string _SubTipo;
        public string SubTipo
        {
            get { return _SubTipo; }
            set
            {
                _SubTipo = value;
                OnPropertyChanged(nameof(SubTipo));
            }
        }

        private string _Categoria;
        public string Categoria
        {
            get { return _Categoria; }
            set
            {
                _Categoria = value;
                OnPropertyChanged(nameof(Categoria));
            }
        }

        /// <summary>
        /// These values are doubles with no range check, so negatives, zero, NaN and infinities are
        /// all accepted. Assigning NaN still raises the event, and a later comparison of the stored
        /// NaN with itself returns false.
        /// </summary>
        private double _ValorSemTaxas;
        public double ValorSemTaxas
        {
            get { return _ValorSemTaxas; }
            set
            {
                _ValorSemTaxas = value;
                OnPropertyChanged(nameof(ValorSemTaxas));
            }
        }

        /// <summary>
        /// ValorIptu and ValorCondominio are kept apart from ValorSemTaxas, and no property adds
        /// them. A total such as 1000 + 80 + 300 = 1380 must be computed by whoever needs it, and a
        /// stored total goes stale once any of the three changes.
        /// </summary>
        private double _ValorIptu;
        public double ValorIptu
        {
            get { return _ValorIptu; }
            set
            {
                _ValorIptu = value;
                OnPropertyChanged(nameof(ValorIptu));
            }
        }

        private double _ValorCondominio;
        public double ValorCondominio
        {
            get { return _ValorCondominio; }
            set
            {
                _ValorCondominio = value;
                OnPropertyChanged(nameof(ValorCondominio));
            }
        }

        /// <summary>
        /// An int with no bounds check. A negative count is stored as given, and the setter never
        /// throws for any int.
        /// </summary>
        private int _NumeroQuartos;
        public int NumeroQuartos
        {
            get { return _NumeroQuartos; }
            set
            {
                _NumeroQuartos = value;
                OnPropertyChanged(nameof(NumeroQuartos));
            }
        }

        /// <summary>
        /// QuartoReversivel is stored without reference to NumeroQuartos, so it can be true while
        /// NumeroQuartos is 0.
        /// </summary>
        private bool _QuartoReversivel;
        public bool QuartoReversivel
        {
            get { return _QuartoReversivel; }
            set
            {
                _QuartoReversivel = value;
                OnPropertyChanged(nameof(QuartoReversivel));
            }
        }

        /// <summary>
        /// dependencia, like every bool here, has only two states. A false left from construction
        /// cannot be told apart from a false the user chose.
        /// </summary>
        private bool _dependencia;
        public bool dependencia
        {
            get { return _dependencia; }
            set
            {
                _dependencia = value;
                OnPropertyChanged(nameof(dependencia));
            }
        }

        private int _NumeroSalas;
        public int NumeroSalas
        {
            get { return _NumeroSalas; }
            set
            {
                _NumeroSalas = value;
                OnPropertyChanged(nameof(NumeroSalas));
            }
        }

        /// <summary>
        /// NumeroBanheiros and NumeroVarandas are independent counts. The varandao flag below is
        /// separate and is not derived from NumeroVarandas being above zero.
        /// </summary>
        private int _NumeroBanheiros;
        public int NumeroBanheiros
        {
            get { return _NumeroBanheiros; }
            set
            {
                _NumeroBanheiros = value;
                OnPropertyChanged(nameof(NumeroBanheiros));
            }
        }

        private int _NumeroVarandas;
        public int NumeroVarandas
        {
            get { return _NumeroVarandas; }
            set
            {
                _NumeroVarandas = value;
                OnPropertyChanged(nameof(NumeroVarandas));
            }
        }

        private bool _varandao;
        public bool varandao
        {
            get { return _varandao; }
            set
            {
                _varandao = value;
                OnPropertyChanged(nameof(varandao));
            }
        }

        /// <summary>
        /// Andar is text, so values that are not plain numbers are kept verbatim. andar_inteiro and
        /// meio_andar are separate flags and can both be true at once.
        /// </summary>
        private string _Andar;
        public string Andar
        {
            get { return _Andar; }
            set
            {
                _Andar = value;
                OnPropertyChanged(nameof(Andar));
            }
        }

        /// <summary>
        /// Usado and em_construcao further down are not linked: both, either or neither may be
        /// true.
        /// </summary>
        private bool _Usado;
        public bool Usado
        {
            get { return _Usado; }
            set
            {
                _Usado = value;
                OnPropertyChanged(nameof(Usado));
            }
        }

        private bool _andar_inteiro;
        public bool andar_inteiro
        {
            get { return _andar_inteiro; }
            set
            {
                _andar_inteiro = value;
                OnPropertyChanged(nameof(andar_inteiro));
            }
        }

        /// <summary>
        /// The flags from ar_condicionado_central through exclusividade differ only in name. Each
        /// setter writes one bool and raises one event with no batching, so setting ten of them in
        /// a row sends ten separate notifications.
        /// </summary>
        private bool _ar_condicionado_central;
        public bool ar_condicionado_central
        {
            get { return _ar_condicionado_central; }
            set
            {
                _ar_condicionado_central = value;
                OnPropertyChanged(nameof(ar_condicionado_central));
            }
        }

        private bool _armario_cozinha;
        public bool armario_cozinha
        {
            get { return _armario_cozinha; }
            set
            {
                _armario_cozinha = value;
                OnPropertyChanged(nameof(armario_cozinha));
            }
        }

        private bool _armario_embutido;
        public bool armario_embutido
        {
            get { return _armario_embutido; }
            set
            {
                _armario_embutido = value;
                OnPropertyChanged(nameof(armario_embutido));
            }
        }

        private bool _closet;
        public bool closet
        {
            get { return _closet; }
            set
            {
                _closet = value;
                OnPropertyChanged(nameof(closet));
            }
        }

        /// <summary>
        /// deposito_privativo is a separate field from deposito further down. Setting one never
        /// changes the other.
        /// </summary>
        private bool _deposito_privativo;
        public bool deposito_privativo
        {
            get { return _deposito_privativo; }
            set
            {
                _deposito_privativo = value;
                OnPropertyChanged(nameof(deposito_privativo));
            }
        }

        private bool _geminada;
        public bool geminada
        {
            get { return _geminada; }
            set
            {
                _geminada = value;
                OnPropertyChanged(nameof(geminada));
            }
        }

        private bool _despensa;
        public bool despensa
        {
            get { return _despensa; }
            set
            {
                _despensa = value;
                OnPropertyChanged(nameof(despensa));
            }
        }

        private bool _escritorio;
        public bool escritorio
        {
            get { return _escritorio; }
            set
            {
                _escritorio = value;
                OnPropertyChanged(nameof(escritorio));
            }
        }

        private bool _lareira;
        public bool lareira
        {
            get { return _lareira; }
            set
            {
                _lareira = value;
                OnPropertyChanged(nameof(lareira));
            }
        }

        private bool _lavabo;
        public bool lavabo
        {
            get { return _lavabo; }
            set
            {
                _lavabo = value;
                OnPropertyChanged(nameof(lavabo));
            }
        }

        private bool _meio_andar;
        public bool meio_andar
        {
            get { return _meio_andar; }
            set
            {
                _meio_andar = value;
                OnPropertyChanged(nameof(meio_andar));
            }
        }

        private bool _quintal;
        public bool quintal
        {
            get { return _quintal; }
            set
            {
                _quintal = value;
                OnPropertyChanged(nameof(quintal));
            }
        }

        private bool _sala_almoco;
        public bool sala_almoco
        {
            get { return _sala_almoco; }
            set
            {
                _sala_almoco = value;
                OnPropertyChanged(nameof(sala_almoco));
            }
        }

        private bool _sala_jantar;
        public bool sala_jantar
        {
            get { return _sala_jantar; }
            set
            {
                _sala_jantar = value;
                OnPropertyChanged(nameof(sala_jantar));
            }
        }

        private bool _wc_empregada;
        public bool wc_empregada
        {
            get { return _wc_empregada; }
            set
            {
                _wc_empregada = value;
                OnPropertyChanged(nameof(wc_empregada));
            }
        }

        private bool _jardim;
        public bool jardim
        {
            get { return _jardim; }
            set
            {
                _jardim = value;
                OnPropertyChanged(nameof(jardim));
            }
        }

        private bool _tv_cabo;
        public bool tv_cabo
        {
            get { return _tv_cabo; }
            set
            {
                _tv_cabo = value;
                OnPropertyChanged(nameof(tv_cabo));
            }
        }

        private bool _telefone_no_imovel;
        public bool telefone_no_imovel
        {
            get { return _telefone_no_imovel; }
            set
            {
                _telefone_no_imovel = value;
                OnPropertyChanged(nameof(telefone_no_imovel));
            }
        }

        private bool _lamina;
        public bool lamina
        {
            get { return _lamina; }
            set
            {
                _lamina = value;
                OnPropertyChanged(nameof(lamina));
            }
        }

        /// <summary>
        /// lancamento, repasse and exclusividade are independent flags, and the class treats no
        /// combination of them as invalid.
        /// </summary>
        private bool _lancamento;
        public bool lancamento
        {
            get { return _lancamento; }
            set
            {
                _lancamento = value;
                OnPropertyChanged(nameof(lancamento));
            }
        }

        private bool _repasse;
        public bool repasse
        {
            get { return _repasse; }
            set
            {
                _repasse = value;
                OnPropertyChanged(nameof(repasse));
            }
        }

        private bool _exclusividade;
        public bool exclusividade
        {
            get { return _exclusividade; }
            set
            {
                _exclusividade = value;
                OnPropertyChanged(nameof(exclusividade));
            }
        }

        /// <summary>
        /// area_total and area_interna are never compared, so area_interna 120 with area_total 80
        /// is stored without complaint. Neither double carries a unit.
        /// </summary>
        private double _area_total;
        public double area_total
        {
            get { return _area_total; }
            set
            {
                _area_total = value;
                OnPropertyChanged(nameof(area_total));
            }
        }

        private double _area_interna;
        public double area_interna
        {
            get { return _area_interna; }
            set
            {
                _area_interna = value;
                OnPropertyChanged(nameof(area_interna));
            }
        }

        /// <summary>
        /// NumeroSuites is not checked against NumeroQuartos or NumeroBanheiros. A value of 3 here
        /// with 2 rooms elsewhere is kept as given.
        /// </summary>
        private int _NumeroSuites;
        public int NumeroSuites
        {
            get { return _NumeroSuites; }
            set
            {
                _NumeroSuites = value;
                OnPropertyChanged(nameof(NumeroSuites));
            }
        }

        /// <summary>
        /// permuta, financiamento_bancario and FGTS are independent flags.
        /// ObservacoesCondicoesVenda below is a separate free-text note and is not built from them.
        /// </summary>
        private bool _permuta;
        public bool permuta
        {
            get { return _permuta; }
            set
            {
                _permuta = value;
                OnPropertyChanged(nameof(permuta));
            }
        }

        private bool _financiamento_bancario;
        public bool financiamento_bancario
        {
            get { return _financiamento_bancario; }
            set
            {
                _financiamento_bancario = value;
                OnPropertyChanged(nameof(financiamento_bancario));
            }
        }

        private bool _FGTS;
        public bool FGTS
        {
            get { return _FGTS; }
            set
            {
                _FGTS = value;
                OnPropertyChanged(nameof(FGTS));
            }
        }

        private string _ObservacoesCondicoesVenda;
        public string ObservacoesCondicoesVenda
        {
            get { return _ObservacoesCondicoesVenda; }
            set
            {
                _ObservacoesCondicoesVenda = value;
                OnPropertyChanged(nameof(ObservacoesCondicoesVenda));
            }
        }

        /// <summary>
        /// seguro_fianca, fiador, deposito and titulo_capitalizacao can all be true at once; the
        /// class does not make them mutually exclusive. obs_condicoes_locacao is not derived from
        /// them.
        /// </summary>
        private bool _seguro_fianca;
        public bool seguro_fianca
        {
            get { return _seguro_fianca; }
            set
            {
                _seguro_fianca = value;
                OnPropertyChanged(nameof(seguro_fianca));
            }
        }

        private bool _fiador;
        public bool fiador
        {
            get { return _fiador; }
            set
            {
                _fiador = value;
                OnPropertyChanged(nameof(fiador));
            }
        }

        private bool _deposito;
        public bool deposito
        {
            get { return _deposito; }
            set
            {
                _deposito = value;
                OnPropertyChanged(nameof(deposito));
            }
        }

        private bool _titulo_capitalizacao;
        public bool titulo_capitalizacao
        {
            get { return _titulo_capitalizacao; }
            set
            {
                _titulo_capitalizacao = value;
                OnPropertyChanged(nameof(titulo_capitalizacao));
            }
        }

        private string _obs_condicoes_locacao;
        public string obs_condicoes_locacao
        {
            get { return _obs_condicoes_locacao; }
            set
            {
                _obs_condicoes_locacao = value;
                OnPropertyChanged(nameof(obs_condicoes_locacao));
            }
        }

        /// <summary>
        /// The flag and the debt figures below are not tied together. Setting possui_divida to
        /// false leaves saldo_divida, valor_mensal_divida, qtd_parcelas_restantes_divida and
        /// ultima_parcela_divida untouched, so nonzero figures can sit alongside a false flag.
        /// </summary>
        private bool _possui_divida;
        public bool possui_divida
        {
            get { return _possui_divida; }
            set
            {
                _possui_divida = value;
                OnPropertyChanged(nameof(possui_divida));
            }
        }

        /// <summary>
        /// No relation among the debt figures is computed or checked. For example, 12 remaining
        /// installments of 1000 with a balance of 5000 is stored as given, even though 12 × 1000 =
        /// 12000.
        /// </summary>
        private double _saldo_divida;
        public double saldo_divida
        {
            get { return _saldo_divida; }
            set
            {
                _saldo_divida = value;
                OnPropertyChanged(nameof(saldo_divida));
            }
        }

        private double _valor_mensal_divida;
        public double valor_mensal_divida
        {
            get { return _valor_mensal_divida; }
            set
            {
                _valor_mensal_divida = value;
                OnPropertyChanged(nameof(valor_mensal_divida));
            }
        }

        private int _qtd_parcelas_restantes_divida;
        public int qtd_parcelas_restantes_divida
        {
            get { return _qtd_parcelas_restantes_divida; }
            set
            {
                _qtd_parcelas_restantes_divida = value;
                OnPropertyChanged(nameof(qtd_parcelas_restantes_divida));
            }
        }

        /// <summary>
        /// This value is nullable, and null stands for no date. A DateTime is stored exactly as
        /// passed, including its Kind (local, UTC or unspecified), with no conversion.
        /// </summary>
        private DateTime? _ultima_parcela_divida;
        public DateTime? ultima_parcela_divida
        {
            get { return _ultima_parcela_divida; }
            set
            {
                _ultima_parcela_divida = value;
                OnPropertyChanged(nameof(ultima_parcela_divida));
            }
        }

        /// <summary>
        /// NumeroVagas is a plain count. vaga_visitante is a separate flag and is not implied by
        /// NumeroVagas being above zero.
        /// </summary>
        private int _NumeroVagas;
        public int NumeroVagas
        {
            get { return _NumeroVagas; }
            set
            {
                _NumeroVagas = value;
                OnPropertyChanged(nameof(NumeroVagas));
            }
        }

        /// <summary>
        /// NomeCondominio, NomeEdificio and ContatoCondominio are independent strings, and
        /// ContatoCondominio gets no format check.
        /// </summary>
        private string _NomeCondominio;
        public string NomeCondominio
        {
            get { return _NomeCondominio; }
            set
            {
                _NomeCondominio = value;
                OnPropertyChanged(nameof(NomeCondominio));
            }
        }

        private string _NomeEdificio;
        public string NomeEdificio
        {
            get { return _NomeEdificio; }
            set
            {
                _NomeEdificio = value;
                OnPropertyChanged(nameof(NomeEdificio));
            }
        }

        private string _ContatoCondominio;
        public string ContatoCondominio
        {
            get { return _ContatoCondominio; }
            set
            {
                _ContatoCondominio = value;
                OnPropertyChanged(nameof(ContatoCondominio));
            }
        }

        private bool _Habetese;
        public bool Habetese
        {
            get { return _Habetese; }
            set
            {
                _Habetese = value;
                OnPropertyChanged(nameof(Habetese));
            }
        }

        private bool _quadra_praia;
        public bool quadra_praia
        {
            get { return _quadra_praia; }
            set
            {
                _quadra_praia = value;
                OnPropertyChanged(nameof(quadra_praia));
            }
        }

        private bool _CentroTerreno;
        public bool CentroTerreno
        {
            get { return _CentroTerreno; }
            set
            {
                _CentroTerreno = value;
                OnPropertyChanged(nameof(CentroTerreno));
            }
        }

        /// <summary>
        /// predio_alto and predio_baixo are separate flags. Nothing stops both from being true, or
        /// both false, at the same time.
        /// </summary>
        private bool _predio_alto;
        public bool predio_alto
        {
            get { return _predio_alto; }
            set
            {
                _predio_alto = value;
                OnPropertyChanged(nameof(predio_alto));
            }
        }

        private bool _predio_baixo;
        public bool predio_baixo
        {
            get { return _predio_baixo; }
            set
            {
                _predio_baixo = value;
                OnPropertyChanged(nameof(predio_baixo));
            }
        }

        /// <summary>
        /// Each bool property from campo_futebol through entrada_servico stands alone, and none is
        /// derived from another. For example, quadra_esportes is not set when quadra_tenis or
        /// quadra_squash is.
        /// </summary>
        private bool _campo_futebol;
        public bool campo_futebol
        {
            get { return _campo_futebol; }
            set
            {
                _campo_futebol = value;
                OnPropertyChanged(nameof(campo_futebol));
            }
        }

        private bool _children_care;
        public bool children_care
        {
            get { return _children_care; }
            set
            {
                _children_care = value;
                OnPropertyChanged(nameof(children_care));
            }
        }

        private bool _Churrasqueira;
        public bool Churrasqueira
        {
            get { return _Churrasqueira; }
            set
            {
                _Churrasqueira = value;
                OnPropertyChanged(nameof(Churrasqueira));
            }
        }

        private bool _copa;
        public bool copa
        {
            get { return _copa; }
            set
            {
                _copa = value;
                OnPropertyChanged(nameof(copa));
            }
        }

        private bool _esquina;
        public bool esquina
        {
            get { return _esquina; }
            set
            {
                _esquina = value;
                OnPropertyChanged(nameof(esquina));
            }
        }

        private bool _vaga_visitante;
        public bool vaga_visitante
        {
            get { return _vaga_visitante; }
            set
            {
                _vaga_visitante = value;
                OnPropertyChanged(nameof(vaga_visitante));
            }
        }

        private bool _frente_mar;
        public bool frente_mar
        {
            get { return _frente_mar; }
            set
            {
                _frente_mar = value;
                OnPropertyChanged(nameof(frente_mar));
            }
        }

        private bool _hidromassagem;
        public bool hidromassagem
        {
            get { return _hidromassagem; }
            set
            {
                _hidromassagem = value;
                OnPropertyChanged(nameof(hidromassagem));
            }
        }

        private bool _Piscina;
        public bool Piscina
        {
            get { return _Piscina; }
            set
            {
                _Piscina = value;
                OnPropertyChanged(nameof(Piscina));
            }
        }

        private bool _PlayGround;
        public bool PlayGround
        {
            get { return _PlayGround; }
            set
            {
                _PlayGround = value;
                OnPropertyChanged(nameof(PlayGround));
            }
        }

        private bool _portaria_24horas;
        public bool portaria_24horas
        {
            get { return _portaria_24horas; }
            set
            {
                _portaria_24horas = value;
                OnPropertyChanged(nameof(portaria_24horas));
            }
        }

        private bool _quadra_squash;
        public bool quadra_squash
        {
            get { return _quadra_squash; }
            set
            {
                _quadra_squash = value;
                OnPropertyChanged(nameof(quadra_squash));
            }
        }

        private bool _quadra_tenis;
        public bool quadra_tenis
        {
            get { return _quadra_tenis; }
            set
            {
                _quadra_tenis = value;
                OnPropertyChanged(nameof(quadra_tenis));
            }
        }

        private bool _quadra_esportes;
        public bool quadra_esportes
        {
            get { return _quadra_esportes; }
            set
            {
                _quadra_esportes = value;
                OnPropertyChanged(nameof(quadra_esportes));
            }
        }

        private bool _sala_ginastica;
        public bool sala_ginastica
        {
            get { return _sala_ginastica; }
            set
            {
                _sala_ginastica = value;
                OnPropertyChanged(nameof(sala_ginastica));
            }
        }

        private bool _SalaoFesta;
        public bool SalaoFesta
        {
            get { return _SalaoFesta; }
            set
            {
                _SalaoFesta = value;
                OnPropertyChanged(nameof(SalaoFesta));
            }
        }

        private bool _salao_jogos;
        public bool salao_jogos
        {
            get { return _salao_jogos; }
            set
            {
                _salao_jogos = value;
                OnPropertyChanged(nameof(salao_jogos));
            }
        }

        private bool _Sauna;
        public bool Sauna
        {
            get { return _Sauna; }
            set
            {
                _Sauna = value;
                OnPropertyChanged(nameof(Sauna));
            }
        }

        private bool _vestiario;
        public bool vestiario
        {
            get { return _vestiario; }
            set
            {
                _vestiario = value;
                OnPropertyChanged(nameof(vestiario));
            }
        }

        private bool _circuito_tv_interno;
        public bool circuito_tv_interno
        {
            get { return _circuito_tv_interno; }
            set
            {
                _circuito_tv_interno = value;
                OnPropertyChanged(nameof(circuito_tv_interno));
            }
        }

        /// <summary>
        /// seguranca is not derived from circuito_tv_interno, portaria_24horas, portao_eletronico
        /// or interfone. Each of these flags is set on its own.
        /// </summary>
        private bool _seguranca;
        public bool seguranca
        {
            get { return _seguranca; }
            set
            {
                _seguranca = value;
                OnPropertyChanged(nameof(seguranca));
            }
        }

        private bool _portao_eletronico;
        public bool portao_eletronico
        {
            get { return _portao_eletronico; }
            set
            {
                _portao_eletronico = value;
                OnPropertyChanged(nameof(portao_eletronico));
            }
        }

        private bool _interfone;
        public bool interfone
        {
            get { return _interfone; }
            set
            {
                _interfone = value;
                OnPropertyChanged(nameof(interfone));
            }
        }

        /// <summary>
        /// entrada_social and entrada_servico are independent, so both being false is a valid
        /// stored state.
        /// </summary>
        private bool _entrada_social;
        public bool entrada_social
        {
            get { return _entrada_social; }
            set
            {
                _entrada_social = value;
                OnPropertyChanged(nameof(entrada_social));
            }
        }

        private bool _entrada_servico;
        public bool entrada_servico
        {
            get { return _entrada_servico; }
            set
            {
                _entrada_servico = value;
                OnPropertyChanged(nameof(entrada_servico));
            }
        }

        /// <summary>
        /// em_construcao is independent of Usado, so a record can have both true.
        /// </summary>
        private bool _em_construcao;
        public bool em_construcao
        {
            get { return _em_construcao; }
            set
            {
                _em_construcao = value;
                OnPropertyChanged(nameof(em_construcao));
            }
        }

        /// <summary>
        /// An int with no range check. LocalChaves is a separate string and is not required when
        /// this value is above zero.
        /// </summary>
        private int _chaves_numero;
        public int chaves_numero
        {
            get { return _chaves_numero; }
            set
            {
                _chaves_numero = value;
                OnPropertyChanged(nameof(chaves_numero));
            }
        }

        private string _LocalChaves;
        public string LocalChaves
        {
            get { return _LocalChaves; }
            set
            {
                _LocalChaves = value;
                OnPropertyChanged(nameof(LocalChaves));
            }
        }

        /// <summary>
        /// Visita is free text. No date or time is parsed out of it.
        /// </summary>
        private string _Visita;
        public string Visita
        {
            get { return _Visita; }
            set
            {
                _Visita = value;
                OnPropertyChanged(nameof(Visita));
            }
        }

        /// <summary>
        /// Only a string is stored. The setter does not check that it names an existing file or a
        /// valid link, so a missing or broken value shows up only where it is loaded.
        /// </summary>
        private string _FotoPrincipal;
        public string FotoPrincipal
        {
            get { return _FotoPrincipal; }
            set
            {
                _FotoPrincipal = value;
                OnPropertyChanged(nameof(FotoPrincipal));
            }
        }

        /// <summary>
        /// The class only stores this flag. When it is true, Proprietario, endereco_proprietario,
        /// the telephone fields, ProprietarioEmail and ObsProprietario still return their values to
        /// every reader, so any hiding must happen in code that consumes the object.
        /// </summary>
        private bool _DadosProprietarioPrivado;
        public bool DadosProprietarioPrivado
        {
            get { return _DadosProprietarioPrivado; }
            set
            {
                _DadosProprietarioPrivado = value;
                OnPropertyChanged(nameof(DadosProprietarioPrivado));
            }
        }

        private string _Proprietario;
        public string Proprietario
        {
            get { return _Proprietario; }
            set
            {
                _Proprietario = value;
                OnPropertyChanged(nameof(Proprietario));
            }
        }

        private string _endereco_proprietario;
        public string endereco_proprietario
        {
            get { return _endereco_proprietario; }
            set
            {
                _endereco_proprietario = value;
                OnPropertyChanged(nameof(endereco_proprietario));
            }
        }

        /// <summary>
        /// The telephone numbers and the e-mail below are kept as text with no format check.
        /// Punctuation, spaces and leading zeros survive exactly as typed.
        /// </summary>
        private string _ProprietarioTelefoneResidencial;
        public string ProprietarioTelefoneResidencial
        {
            get { return _ProprietarioTelefoneResidencial; }
            set
            {
                _ProprietarioTelefoneResidencial = value;
                OnPropertyChanged(nameof(ProprietarioTelefoneResidencial));
            }
        }

        private string _ProprietarioTelefoneCelular;
        public string ProprietarioTelefoneCelular
        {
            get { return _ProprietarioTelefoneCelular; }
            set
            {
                _ProprietarioTelefoneCelular = value;
                OnPropertyChanged(nameof(ProprietarioTelefoneCelular));
            }
        }

        private string _ProprietarioTelefoneComercial;
        public string ProprietarioTelefoneComercial
        {
            get { return _ProprietarioTelefoneComercial; }
            set
            {
                _ProprietarioTelefoneComercial = value;
                OnPropertyChanged(nameof(ProprietarioTelefoneComercial));
            }
        }

        private string _ProprietarioEmail;
        public string ProprietarioEmail
        {
            get { return _ProprietarioEmail; }
            set
            {
                _ProprietarioEmail = value;
                OnPropertyChanged(nameof(ProprietarioEmail));
            }
        }

        private string _ObsProprietario;
        public string ObsProprietario
        {
            get { return _ObsProprietario; }
            set
            {
                _ObsProprietario = value;
                OnPropertyChanged(nameof(ObsProprietario));
            }
        }

        /// <summary>
        /// Four fixed slots rather than a collection. Filling opcionista3 does not require
        /// opcionista1 or opcionista2 to be filled, and a fifth entry would need a new property.
        /// </summary>
        private string _opcionista1;
        public string opcionista1
        {
            get { return _opcionista1; }
            set
            {
                _opcionista1 = value;
                OnPropertyChanged(nameof(opcionista1));
            }
        }

        private string _opcionista2;
        public string opcionista2
        {
            get { return _opcionista2; }
            set
            {
                _opcionista2 = value;
                OnPropertyChanged(nameof(opcionista2));
            }
        }

        private string _opcionista3;
        public string opcionista3
        {
            get { return _opcionista3; }
            set
            {
                _opcionista3 = value;
                OnPropertyChanged(nameof(opcionista3));
            }
        }

        private string _opcionista4;
        public string opcionista4
        {
            get { return _opcionista4; }
            set
            {
                _opcionista4 = value;
                OnPropertyChanged(nameof(opcionista4));
            }
        }

        /// <summary>
        /// Null until assigned. Nothing in the class stamps the current time on construction or on
        /// any change.
        /// </summary>
        private DateTime? _DataCadastro;
        public DateTime? DataCadastro
        {
            get { return _DataCadastro; }
            set
            {
                _DataCadastro = value;
                OnPropertyChanged(nameof(DataCadastro));
            }
        }

        private string _digitador;
        public string digitador
        {
            get { return _digitador; }
            set
            {
                _digitador = value;
                OnPropertyChanged(nameof(digitador));
            }
        }

        /// <summary>
        /// Each date is paired by name with the user string after it (conferido_por, aprovado_por,
        /// atualizado_por), but each pair is set separately. Assigning a date leaves the name as it
        /// was, and the reverse.
        /// </summary>
        private DateTime? _data_conferencia;
        public DateTime? data_conferencia
        {
            get { return _data_conferencia; }
            set
            {
                _data_conferencia = value;
                OnPropertyChanged(nameof(data_conferencia));
            }
        }

        private string _conferido_por;
        public string conferido_por
        {
            get { return _conferido_por; }
            set
            {
                _conferido_por = value;
                OnPropertyChanged(nameof(conferido_por));
            }
        }

        private DateTime? _data_aprovacao;
        public DateTime? data_aprovacao
        {
            get { return _data_aprovacao; }
            set
            {
                _data_aprovacao = value;
                OnPropertyChanged(nameof(data_aprovacao));
            }
        }

        private string _aprovado_por;
        public string aprovado_por
        {
            get { return _aprovado_por; }
            set
            {
                _aprovado_por = value;
                OnPropertyChanged(nameof(aprovado_por));
            }
        }

        /// <summary>
        /// No other setter refreshes this value. Changing any other property leaves
        /// data_atualizacao as it was unless the caller also assigns it.
        /// </summary>
        private DateTime? _data_atualizacao;
        public DateTime? data_atualizacao
        {
            get { return _data_atualizacao; }
            set
            {
                _data_atualizacao = value;
                OnPropertyChanged(nameof(data_atualizacao));
            }
        }

        private string _atualizado_por;
        public string atualizado_por
        {
            get { return _atualizado_por; }
            set
            {
                _atualizado_por = value;
                OnPropertyChanged(nameof(atualizado_por));
            }
        }

        /// <summary>
        /// Selecionado, TotalRegistros and Editavel are auto-properties that raise no
        /// PropertyChanged. A listener bound to them is not told when they change and sees a new
        /// value only when it reads again.
        /// </summary>
        public bool Selecionado { get; set; }
        /// <summary>
        /// TotalRegistros is stored per instance and not computed from anything in the class. Each
        /// object holds whatever the caller assigned, so different instances can carry different
        /// numbers.
        /// </summary>
        public int TotalRegistros { get; set; }
        public bool Editavel { get; set; }

        /// <summary>
        /// Every notifying setter routes through this method. Because it is protected and virtual,
        /// a subclass can override it to filter, defer or add behavior for all properties at once.
        /// An override that does not call the base method stops events from reaching subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged is null while no handler is attached, and invoking a null delegate
            // would throw NullReferenceException, so this check lets setters run on objects nobody
            // listens to. Handlers run synchronously on the setter's thread, in subscription
            // order. If one throws, the exception leaves the setter after the field already holds
            // the new value.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// A field-like event: += adds a handler and -= removes it. The object keeps a reference to
        /// every subscribed handler and its target, so a long-lived instance keeps its subscribers
        /// alive until they unsubscribe.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
