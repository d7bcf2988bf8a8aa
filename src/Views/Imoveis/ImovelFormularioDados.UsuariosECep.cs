/*
 * Loads the user list from a generic query web service into four user pickers, and fills the
 * address fields from a postal-code lookup when the postal-code entry loses focus.
 * AtualizaUsuarios builds SQL text, sends it through WebServiceWill, deserializes the result into
 * ListaCorretores, adds an "<Nenhum>" entry and binds sorted lists to the pickers, returning "ok"
 * or "erro". txtCep_Unfocused calls the lookup service and copies street, district, city and state
 * into the form.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using Xamarin.Forms;
using ImoCorretor.Classes;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using System.Linq;

namespace ImoCorretor.Views.Imoveis
{
    public partial class ImovelFormularioDados : ContentPage
    {
        private async Task<string> AtualizaUsuarios()
        {

            // Rows whose status is NULL are listed explicitly, because `<>` alone never matches
            // NULL in SQL and would drop them.
            var ConParametrosWhere = "(`status`<>'EXCLUIDO' or `status` IS NULL)";

            var ConComandoBanco = "SELECT id,`Nome do Usuario` as Nome,setor as Setor, setores_acesso as SetoresAcesso,Observacao as Funcao, bloqueado as Bloqueado, ONLINE as Online";
            ConComandoBanco += ",ver_proprietario_venda as UsuarioVerProprietario, PoderVerProprietarioTodosImoveis, perfil_corretor as PerfilCorretor";
            // The subquery repeats the same configuration value on every returned user row.
            ConComandoBanco += " ,(SELECT tbCONF.valor FROM configuracoes tbCONF WHERE identificacao='FotosLaudosDiretorioURL') as FotosLaudosDiretorioURL";
            ConComandoBanco += " FROM `usuario`";
            ConComandoBanco += " WHERE " + ConParametrosWhere;
            ConComandoBanco += " ORDER BY `Nome do Usuario`";

            var ws = new WebServiceWill();
            try
            {
                var retornoListaUsuario = await ws.ConsultaGenericaWebService(ConComandoBanco);

                ListaCorretores = JsonConvert.DeserializeObject<ObservableCollection<User>>(retornoListaUsuario);

                if (ListaCorretores != null)
                {
                    var vzNenhum = new User();
                    vzNenhum.Id = 0;
                    vzNenhum.Nome = "<Nenhum>";
                    // The entry with Id 0 gives each picker a no-user choice; it is added before
                    // sorting, so it is ordered by name along with the real users.
                    ListaCorretores.Add(vzNenhum);

                    // Each call builds a new list, so the four pickers never share one list
                    // object.
                    comOpcionista1.ItemsSource = ListaCorretores.OrderBy(x => x.Nome).ToList();
                    comOpcionista2.ItemsSource = ListaCorretores.OrderBy(x => x.Nome).ToList();
                    comOpcionista3.ItemsSource = ListaCorretores.OrderBy(x => x.Nome).ToList();
                    comOpcionista4.ItemsSource = ListaCorretores.OrderBy(x => x.Nome).ToList();
                }
                else
                {
                    // A null deserialization result clears IsBusy and leaves the pickers with
                    // their previous sources.
                    IsBusy = false;
                    return "erro";
                }
                return "ok";
            }
            catch (Exception ex)
            {
                IsBusy = false;
                return "erro";
            }
        }
        private async void txtCep_Unfocused(object sender, FocusEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtCep.Text))
            {
                using var wc = new HttpClient() ;

                var cep = txtCep.Text.ToString();

                try
                {
                    // The text is used as typed, so for "01001000" the request path ends in
                    // "ws/01001000/json/".
                    var response = await wc.GetStringAsync(EnderecosServico.Cep + "ws/" + cep + "/json/");

                    EnderecoCompletoBuscaCep retorno = JsonConvert.DeserializeObject<EnderecoCompletoBuscaCep>(response);
                    // The fields change only when the reply has a street; a failed request or
                    // parse falls into the empty catch and also leaves them unchanged.
                    if (retorno != null && retorno.logradouro != null)
                    {
                        txtLogradouro.Text= retorno.logradouro;
                        
                        var complemento = retorno.complemento;

                        txtBairro.Text= retorno.bairro;
                        txtCidade.Text = retorno.localidade;
                        txtEstado.Text = retorno.uf;

                        var unidade = retorno.unidade;
                        var ibge = retorno.ibge;
                        var gia = retorno.gia;
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }
    }
}
