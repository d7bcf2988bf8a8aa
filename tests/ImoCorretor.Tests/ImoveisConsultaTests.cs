/*
 * Exercises the listing page ImoveisConsulta inside a NavigationPage: paging, filters, selection
 * with link sharing, and opening the form. The constructor reseeds 205 listable sale records, five
 * records that each miss the default filter, and one photo for V205. It then hooks pedidos to
 * DeviceRequests.Received, so the email and WhatsApp requests can be read back in order. Filtrar
 * opens the filter page and applies whatever a test fills in.
 */
using System.Collections.Generic;
using ImoCorretor.Views.Imoveis;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    [Collection("app")]
    public class ImoveisConsultaTests
    {
        readonly Ambiente ambiente;
        /// <summary>
        /// Requests are kept in arrival order; the selection test expects the email at index 0 and
        /// the WhatsApp link at index 1.
        /// </summary>
        readonly List<string> pedidos = new List<string>();

        public ImoveisConsultaTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            // Record n gets code Vn, value n*1000, area n, n%4 rooms, and opcionista1 MARIA when n
            // is odd. L300, T301, X302 (sold), N303 (no approval) and E304 (excluded) stay out of
            // the default count of 205.
            ambiente.Executar("DELETE FROM imoveis_venda; DELETE FROM foto_imoveis; DELETE FROM usuario;"
                + "INSERT INTO usuario (`Nome do Usuario`) VALUES ('JOAO'), ('MARIA');"
                + "INSERT INTO imoveis_venda (id, Codigo, setor, Operacao, aprovado_por, terreno_especial, Tipo, Endereco, endereco_numero, Bairro, Cidade, `Valor Aluguel`, area_total, `Numero Quartos`, opcionista1)"
                + " SELECT seq, CONCAT('V', seq), 'CORRETAGEM', 'P/VENDA', 'JOAO', 'N', 'APARTAMENTO', CONCAT('RUA ', seq), '1', 'CENTRO', 'RIO', seq * 1000, seq, seq % 4, IF(seq % 2, 'MARIA', 'JOAO') FROM seq_1_to_205;"
                + "INSERT INTO imoveis_venda (id, Codigo, setor, Operacao, aprovado_por, terreno_especial, Tipo, Endereco) VALUES"
                + " (300, 'L300', 'LOCAÇÃO', 'P/ALUGUEL', 'JOAO', 'N', 'CASA', 'RUA L'), (301, 'T301', 'LOCAÇÃO', 'TEMPORADA', 'JOAO', 'N', 'CASA', 'RUA T'),"
                + " (302, 'X302', 'CORRETAGEM', 'VENDIDO', 'JOAO', 'N', 'CASA', 'RUA X'), (303, 'N303', 'CORRETAGEM', 'P/VENDA', NULL, 'N', 'CASA', 'RUA N'),"
                + " (304, 'E304', 'CORRETAGEM', 'EXCLUIDO', 'JOAO', 'N', 'CASA', 'RUA E');"
                + "INSERT INTO foto_imoveis (codigo_imovel, nome_foto, ordem, excluido) VALUES ('V205', 'f205.jpg', 1, 'N');",
                Ambiente.BancoPolo);
            ambiente.NovoApp(("UsuarioLogadoSetoresAcesso", "TODOS"), ("FotosLaudosDiretorioURL", "http://fotos/"), ("UsuarioPerfilImovel", "AVULSO"),
                ("LinkFotosImovelSite", "http://site/imovel/"), ("CampoParaComplementoLinkFotosSite", "Codigo"), ("Login", "JOAO"),
                ("UsuarioVerProprietario", "N"), ("PoderVerProprietarioTodosImoveis", "N"));
            Xamarin.Essentials.DeviceRequests.Received += pedidos.Add;
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = new NavigationPage(new ImoveisConsulta()));
        }

        [Fact]
        public void ListaPaginadaDe100MaisNovosPrimeiro()
        {
            // 205 rows at 100 per page give 3 pages, newest first: page 1 runs from V205 to V106
            // and page 2 starts at V105. The first page has no back button and the last page no
            // forward button.
            string tela = ambiente.EsperarTela(10, "lblTotalGeral: Total Imóveis listados: 205", "lblPaginas: Página 1 de 3");
            Assert.Contains("[0] [imagem http://fotos/f205.jpg] | REF.: V205 | cheAddRemove: [ ] | RUA 205, 1  - CENTRO | R$ 205,000.00\n  [1] REF.: V204", tela);
            Assert.Contains("[99] REF.: V106", tela);
            Assert.DoesNotContain("[100]", tela);
            Assert.DoesNotContain("btnAnterior", tela);
            ambiente.Tela.Tocar("btnProximo");
            ambiente.EsperarTela(5, "Página 2 de 3", "[0] REF.: V105", "btnPrimeiro");
            ambiente.Tela.Tocar("btnUltimo");
            // Page 3 holds V5 down to V1; the space after V1 keeps V10 to V19 from matching.
            tela = ambiente.EsperarTela(5, "Página 3 de 3", "[4] REF.: V1 ");
            Assert.DoesNotContain("btnProximo", tela);
            ambiente.Tela.Tocar("btnAnterior");
            ambiente.EsperarTela(5, "Página 2 de 3");
            ambiente.Tela.Tocar("btnPrimeiro");
            ambiente.EsperarTela(5, "Página 1 de 3");
        }

        /// <summary>
        /// Waits for the full list first, so filtering starts from the default state; the
        /// opcionista picker lists JOAO, MARIA and a blank entry.
        /// </summary>
        void Filtrar(System.Action<Host.Tela> preencher)
        {
            ambiente.EsperarTela(10, "Total Imóveis listados: 205");
            ambiente.Tela.Tocar("btnFiltro");
            ambiente.EsperarTela(5, "=== FILTROS ===", "comOpcionista1: OPCIONISTA <> {0:JOAO | 1:MARIA | 2:}");
            preencher(ambiente.Tela);
            ambiente.Tela.Tocar("btnOk");
        }

        /// <summary>
        /// Totals follow from the seed. Values 10000 to 20000 are records 10 to 20, which is 11
        /// rows. Area from 200 up gives 6 rows. n%4 = 3 gives 3, 7 … 203, which is 51 rows. MARIA's
        /// odd records number 103. Code V7 matches only V7, not V70. Sector index 1 keeps L300 but
        /// not T301, and situations 1 and 2 pick the sold and the unapproved records.
        /// </summary>
        [Theory]
        [InlineData("optGrupoSetor", 1, 1, "L300")]
        [InlineData("optGrupoSituacao", 1, 1, "X302")]
        [InlineData("optGrupoSituacao", 2, 1, "N303")]
        [InlineData("Codigo", "V7", 1, "V7")]
        [InlineData("Valor", "10000:20000", 11, "V20")]
        [InlineData("Metragem", "200:", 6, "V205")]
        [InlineData("NumeroQuartos", "3", 51, "V203")]
        [InlineData("comOpcionista1", 1, 103, "V205")]
        public void FiltroMontaOWhere(string campo, object valor, int total, string primeiro)
        {
            Filtrar(tela =>
            {
                // An int is an option index. "a:b" fills the Inicial and Final boxes, and an empty
                // side leaves that end open. Anything else is typed into the named field.
                if (valor is int indice)
                    tela.Escolher(campo, indice);
                else if (((string)valor).Contains(":"))
                {
                    var partes = ((string)valor).Split(':');
                    tela.Digitar("TxtFiltro" + campo + "Inicial", partes[0]);
                    tela.Digitar("TxtFiltro" + campo + "Final", partes[1]);
                }
                else
                    tela.Digitar(campo, (string)valor);
            });
            string resultado = ambiente.EsperarTela(10, "Total Imóveis listados: " + total + "\n");
            // Drops the photo marker so that V205's row compares like any other.
            Assert.Contains("[0] REF.: " + primeiro + " |", resultado.Replace("[imagem http://fotos/f205.jpg] | ", ""));
        }

        [Fact]
        public void FiltroGuardadoLimparECancelar()
        {
            Filtrar(tela => { tela.Digitar("Codigo", "V7"); tela.Escolher("comOpcionista1", 1); });
            ambiente.EsperarTela(10, "Total Imóveis listados: 1\n");
            ambiente.Tela.Tocar("btnFiltro");
            ambiente.EsperarTela(5, "Codigo: [V7]", "optGrupoSituacao: {0:(o) DISPONÍVEIS", "comOpcionista1: OPCIONISTA <MARIA>");
            // Reopening shows the stored filter, and Cancel must keep both it and the V7 result
            // despite the V8 typed here.
            ambiente.Tela.Digitar("Codigo", "V8");
            ambiente.Tela.Tocar("btnCancelar");
            ambiente.EsperarTela(5, "=== IMÓVEIS ===", "[0] REF.: V7 |");
            ambiente.Tela.Tocar("btnFiltro");
            ambiente.EsperarTela(5, "comOpcionista1: OPCIONISTA <MARIA>");
            // Limpar clears the fields, and OK then brings back all 205 records.
            ambiente.Tela.Tocar("btnLimpar");
            ambiente.EsperarTela(5, "Codigo: []", "comOpcionista1: OPCIONISTA <>");
            ambiente.Tela.Tocar("btnOk");
            ambiente.EsperarTela(10, "Total Imóveis listados: 205");
        }

        [Fact]
        public void SelecionaEEnviaLinksELimpaALista()
        {
            ambiente.EsperarTela(10, "Total Imóveis listados: 205");
            // Rows 0 and 2 are V205 and V203.
            ambiente.Tela.Alternar("cheAddRemove", 0);
            ambiente.Tela.Alternar("cheAddRemove", 2);
            string tela = ambiente.EsperarTela(5, "lblTotalGeral: Imóveis selecionados: 2 de 205", "(LIMPAR LISTA)");
            Assert.Contains("(Link por WhatsApp)", tela);

            ambiente.Tela.Tocar("Link por Email", 2);
            ambiente.Plataforma.AguardarQuieto();
            // Each link is LinkFotosImovelSite followed by the Codigo field named in
            // CampoParaComplementoLinkFotosSite.
            Assert.Equal("E-MAIL para  | assunto: LINK DOS IMÓVEIS SELECIONADOS | Segue link(s) abaixo para acesso ao site :\n\n- Link 1: http://site/imovel/V205\n\n- Link 2: http://site/imovel/V203\n\n", pedidos[0]);

            ambiente.Tela.Tocar("Link por WhatsApp", 1);
            ambiente.EsperarTela(5, "entrada1: []");
            ambiente.Tela.Digitar("entrada1", "(21) 98888-7777");
            ambiente.Tela.Tocar("OK");
            ambiente.Plataforma.AguardarQuieto();
            // The typed number is reduced to digits behind country code 55, and the link travels
            // URL-encoded in the text.
            Assert.StartsWith("ABRIR https://wa.me/5521988887777?text=", pedidos[1]);
            Assert.Contains("http%3A%2F%2Fsite%2Fimovel%2FV203", pedidos[1]);

            ambiente.Tela.Tocar("LIMPAR LISTA", 0);
            tela = ambiente.EsperarTela(5, "lblTotalGeral: Total Imóveis listados: 205");
            Assert.DoesNotContain("LIMPAR LISTA", tela);
            Assert.DoesNotContain("cheAddRemove: [x]", tela);
        }

        [Fact]
        public void NovoLaudoELinhaAbremOFormularioEAVoltaRecarrega()
        {
            ambiente.EsperarTela(10, "Total Imóveis listados: 205");
            ambiente.Tela.Tocar("Novo Laudo");
            ambiente.EsperarTela(5, "=== ImovelFormularioDados ===", "btnEditar: (EDITAR) desabilitado");
            // Unapproving V205 while the form is open shows that returning reloads the list: 204
            // rows, with V204 first.
            ambiente.Executar("UPDATE imoveis_venda SET aprovado_por=NULL WHERE id=205", Ambiente.BancoPolo);
            ambiente.Tela.Tocar("Cancelar");
            ambiente.EsperarTela(5, "=== IMÓVEIS ===", "Total Imóveis listados: 204");
            ambiente.Tela.Selecionar("listView", 0);
            ambiente.EsperarTela(10, "=== REF.: V204 ===");
            ambiente.Tela.Voltar();
            ambiente.EsperarTela(5, "=== IMÓVEIS ===");
            // Opening a row a second time after going back must still work.
            ambiente.Tela.Selecionar("listView", 0);
            ambiente.EsperarTela(10, "=== REF.: V204 ===");
        }
    }
}
