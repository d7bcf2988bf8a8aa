/*
 * Integration tests that run WebServiceWill against two databases: the central one holds polos,
 * and the polo one holds configuracoes and historico_alteracoes. The constructor clears both
 * tables, seeds known rows and starts a new app, and xUnit runs it again for each test. Each test
 * builds the service through ambiente.Plataforma.Executar, blocks on its async methods with Result
 * or Wait, and checks the JSON strings they return.
 */
using System;
using ImoCorretor.Classes;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ImoCorretor.Tests
{
    [Collection("app")]
    public class WebServiceWillTests
    {
        readonly Ambiente ambiente;

        public WebServiceWillTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            // The polo row's dados_base_dados value imo_teste_polo is what the polos query is
            // expected to return as DatabaseMysql.
            ambiente.Executar("DELETE FROM polos; INSERT INTO polos (polo, senha_polo_mobile, nome_fantasia, dados_servidor, dados_usuario, dados_base_dados, dados_senha)"
                + " VALUES ('SUL', 's3', 'IMOBILIÁRIA SUL', '127.0.0.1', 'imocorretor', 'imo_teste_polo', 'imocorretor')", Ambiente.BancoCentral);
            // The 'Vazio' row with a NULL valor is what BuscaParametroCampo must turn into an
            // empty string.
            ambiente.Executar("DELETE FROM configuracoes; INSERT INTO configuracoes (identificacao, valor) VALUES ('LinkFotosImovelSite', 'http://fotos/'), ('Vazio', NULL)", Ambiente.BancoPolo);
            ambiente.NovoApp();
        }

        [Fact]
        public void CadaTipoDeConsultaChegaAoBancoCertoEVoltaEmJson()
        {
            var servico = ambiente.Plataforma.Executar(() => new WebServiceWill());

            var polos = JsonConvert.DeserializeObject<Polo[]>(servico.ConsultaWebServicePolos("SELECT id as Id, polo as NomePolo, nome_fantasia as NomeFantasia, dados_base_dados as DatabaseMysql FROM polos WHERE polo='SUL'").Result);
            Assert.Equal(("SUL", "IMOBILIÁRIA SUL", "imo_teste_polo"), (polos[0].NomePolo, polos[0].NomeFantasia, polos[0].DatabaseMysql));

            var linhas = JArray.Parse(servico.ConsultaGenericaWebService("SELECT identificacao, valor, 2.5 as numero FROM configuracoes ORDER BY id").Result);
            // Every column comes back as a string or null, so the literal 2.5 arrives as "2.5"
            // rather than as a number.
            Assert.Equal("[{\"identificacao\":\"LinkFotosImovelSite\",\"valor\":\"http://fotos/\",\"numero\":\"2.5\"},{\"identificacao\":\"Vazio\",\"valor\":null,\"numero\":\"2.5\"}]", linhas.ToString(Formatting.None));
            // A query with no rows returns an empty JSON array.
            Assert.Equal("[]", servico.ConsultaGenericaWebService("SELECT id FROM configuracoes WHERE id < 0").Result);

            var retorno = JsonConvert.DeserializeObject<RetornoInsertUpdateDelete[]>(servico.InsertUpdateDeleteWebService("INSERT INTO configuracoes (identificacao, valor) VALUES ('Novo', 'x')").Result);
            Assert.Equal(1, retorno[0].registros_afetados);
            Assert.Equal("x", servico.BuscaParametroCampo("Novo").Result);
            // UltimoId from the insert reply must equal the id that the new row actually got.
            Assert.Equal(retorno[0].UltimoId.ToString(), JArray.Parse(servico.ConsultaGenericaWebService("SELECT id FROM configuracoes WHERE identificacao='Novo'").Result)[0]["id"].ToString());

            // A failing query returns the error text as its result instead of throwing, and that
            // text is not a JSON array.
            string erro = servico.ConsultaGenericaWebService("SELECT coluna_que_nao_existe FROM configuracoes").Result;
            Assert.Contains("coluna_que_nao_existe", erro);
            Assert.ThrowsAny<JsonException>(() => JsonConvert.DeserializeObject<Parametros[]>(erro));
        }

        [Fact]
        public void ParametroAusenteOuNuloVoltaVazioEOHistoricoGravaUmaLinha()
        {
            var servico = ambiente.Plataforma.Executar(() => new WebServiceWill());
            Assert.Equal("", servico.BuscaParametroCampo("Vazio").Result);
            // A missing key containing an apostrophe must still return an empty string.
            Assert.Equal("", servico.BuscaParametroCampo("O'Que Não Existe").Result);

            servico.FuncaoGravaHistoricoAlteracoes("A", "imoveis_venda", 7, "STATUS: P/VENDA").Wait();
            var historico = JArray.Parse(servico.ConsultaGenericaWebService("SELECT tipo, tabela, id_registro, descricao FROM historico_alteracoes WHERE id_registro=7").Result);
            // id_registro 7 is also returned as the string "7".
            Assert.Equal("[{\"tipo\":\"A\",\"tabela\":\"imoveis_venda\",\"id_registro\":\"7\",\"descricao\":\"STATUS: P/VENDA\"}]", historico.ToString(Formatting.None));
        }
    }
}
