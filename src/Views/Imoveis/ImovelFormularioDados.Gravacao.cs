/*
 * Saves the property record shown by this form page and handles several of its field events. On
 * save, the form is checked rule by rule. Then every public property of Imovel is read by
 * reflection from SourceLaudoImovel and turned into a SQL literal or a named parameter. These are
 * joined into an INSERT when Id is 0, or an UPDATE that also sets Status to 'transmitir', and sent
 * through WebServiceWill. For an insert, the returned UltimoId is used to build a reference code
 * from codigo_imovel_configuracoes rows, and a second UPDATE writes that code. Other handlers
 * rebuild the status radio list per sector, parse money fields, prefill and clear phone fields,
 * copy picker choices and set whether the owner section is visible.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using ImoCorretor.Classes;
using Newtonsoft.Json;
using RadioButton = Plugin.InputKit.Shared.Controls.RadioButton;


namespace ImoCorretor.Views.Imoveis
{
    public partial class ImovelFormularioDados : ContentPage
    {
        private void SelecaoCategoria(object sender, EventArgs e)
        {
        }

        private void SelecaoTipo(object sender, EventArgs e)
        {
            // The type and subtype handlers form a chain: a type change passes "SUBTIPO" to
            // CarregaTipoSubtipoCategoria, and a subtype change passes "CATEGORIA". Selecting a
            // category triggers nothing further.
            CarregaTipoSubtipoCategoria("SUBTIPO");
        }
        private void SelecaoSubTipo(object sender, EventArgs e)
        {
            CarregaTipoSubtipoCategoria("CATEGORIA");
        }
        /// <summary>
        /// Validation returns at the first failed rule after showing that rule's own message. The
        /// page notifies listeners and closes only when GravaDados reports success, so a failed
        /// write leaves the user on the form with their input still there.
        /// </summary>
        private async void btnSalvar_Clicked(object sender, EventArgs e)
        {
            if (await ValidandoFormulario() == false) { return; }

            bool varGravacaoSucesso = false;
            varGravacaoSucesso = await GravaDados();
            if (varGravacaoSucesso)
            {
                // Subscribers must use the same message name and sender string to receive this
                // notification.
                MessagingCenter.Send("VoltandoImovelformularioDados", "MsgFiltrosImoveis");
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Builds one statement from all Imovel properties and sends it. Returns false when an
        /// exception is caught while reading the response or generating the code, or when an insert
        /// comes back without a positive UltimoId. Otherwise it returns true. This includes an
        /// empty response array, and an update whatever the response holds.
        /// </summary>
        private async Task<bool> GravaDados()
        {
            bool GravacaoSucesso = true;
            // IsBusy is cleared at the end of the try block and again in the catch.
            IsBusy = true;


            // Campos and Valores are built in the same loop so the INSERT column list and value
            // list stay aligned position by position. SentencaUpdate holds the column=value pairs
            // for the UPDATE.
            string Campos = "";
            string Valores = "";
            string varInsertUpdate = "";
            string SentencaUpdate = "";
            // Holds the values of non-empty text fields, keyed by property name without the "@".
            // The statement refers to each one as @Name.
            var ValoresTexto = new Dictionary<string, object>();


            // The property names come from the Imovel type, but the values are read by name from
            // SourceLaudoImovel's runtime type, so that object must expose every Imovel property
            // name. Column order follows reflection order. Because each column is paired with its
            // value in the same iteration, that order does not matter.
            PropertyInfo[] properties = typeof(Imovel).GetProperties(); // < -returns an array of PropertyInfo  

            foreach (PropertyInfo i in properties)
            {
                string NomeDaPropriedade = i.Name;
                string TipoDoCampo = i.PropertyType.Name;

                // varCampos maps a form property name to a database column name, and the first
                // match is used. With no match, the property name is used as the column name.
                // Backticks quote the identifier.
                var regs = varCampos.Where(x => x.NomeNoForm == NomeDaPropriedade).ToList();
                string NomeDoCampoNoBD = "";
                if (regs.Count > 0)
                {
                    NomeDoCampoNoBD = "`" + regs[0].NomeNoBanco.ToString() + "`";
                }
                else
                {
                    NomeDoCampoNoBD = "`" + NomeDaPropriedade + "`";
                }

                object ValorDaPropriedade = SourceLaudoImovel.GetType().GetProperty(NomeDaPropriedade).GetValue(SourceLaudoImovel);
                string ValorAtual = "";



                // Picks the literal format from the CLR type's short name. Any nullable type
                // reports "Nullable`1", so every nullable property goes to that case.
                switch (TipoDoCampo)
                {
                    // Integers go in unquoted. A boxed Int32 always has text, so in practice the
                    // else branch runs, for example 3 becomes "3".
                    case "Int32":
                        if (string.IsNullOrEmpty(Convert.ToString(ValorDaPropriedade)))
                        {
                            ValorAtual = "0";
                        }
                        else
                        {
                            ValorAtual = Convert.ToString(ValorDaPropriedade);
                        }
                        break;
                    // Invariant culture forces a dot as the decimal separator, so 1234.5 becomes
                    // "1234.5" on any device. A comma decimal would split the comma-separated
                    // value list into extra values.
                    case "Double":
                        if (string.IsNullOrEmpty(Convert.ToString(ValorDaPropriedade)))
                        {
                            ValorAtual = "0";
                        }
                        else
                        {
                            ValorAtual = Convert.ToDouble(ValorDaPropriedade).ToString(System.Globalization.CultureInfo.InvariantCulture);
                        }
                        break;
                    // A null nullable becomes the unquoted Null literal. Otherwise the value is
                    // formatted as a date in single quotes using yyyy-MM-dd HH:mm, which drops the
                    // seconds.
                    case "Nullable`1":
                        if (string.IsNullOrEmpty(Convert.ToString(ValorDaPropriedade)))
                        {
                            ValorAtual = "Null";
                        }
                        else
                        {
                            ValorAtual = "'" + Convert.ToDateTime(ValorDaPropriedade).ToString("yyyy-MM-dd HH:mm") + "'";
                        }
                        break;
                    // DateTime is a value type, so its text is never empty and the quoted date
                    // branch is the one taken.
                    case "DateTime":
                        {
                            if (string.IsNullOrEmpty(Convert.ToString(ValorDaPropriedade)))
                            {
                                ValorAtual = "Null";
                            }
                            else
                            {
                                ValorAtual = "'" + Convert.ToDateTime(ValorDaPropriedade).ToString("yyyy-MM-dd HH:mm") + "'";
                            }
                            break;
                        }
                    // Booleans are stored as the quoted text 'SIM' or 'NÃO'. A null value converts
                    // to false and so becomes 'NÃO'.
                    case "Boolean":
                        {
                            if (Convert.ToBoolean(ValorDaPropriedade) == true)
                            {
                                ValorAtual = "'SIM'";
                            }
                            else
                            {
                                ValorAtual = "'NÃO'";
                            }
                            break;
                        }
                    // Strings and any other type land here. Null or empty becomes the literal ''.
                    // Otherwise the statement gets the placeholder @Name and the uppercased text
                    // goes into ValoresTexto. For example, Logradouro "rua a" becomes @Logradouro
                    // in the SQL and "RUA A" in the dictionary.
                    default:
                        if (string.IsNullOrEmpty(Convert.ToString(ValorDaPropriedade)))
                        {
                            ValorAtual = "''";
                        }
                        else
                        {
                            ValorAtual = "@" + NomeDaPropriedade;
                            ValoresTexto[NomeDaPropriedade] = Convert.ToString(ValorDaPropriedade).ToUpper();
                        }
                        break;
                }


                // These columns are left out of both statements. Most are checked by their quoted
                // database name, but LocalChaves and Visita are checked by property name, so
                // renaming them in varCampos does not affect their exclusion. Id is left out
                // because the insert relies on the server returning the new id as UltimoId, and
                // the update uses Id only in its WHERE clause.
                if ((NomeDoCampoNoBD != "`Id`") && (NomeDoCampoNoBD != "`EnderecoCompleto`") && (NomeDoCampoNoBD != "`Selecionado`") && (NomeDoCampoNoBD != "`TotalRegistros`") && (NomeDoCampoNoBD != "`Editavel`") && (NomeDoCampoNoBD != "`FotoPrincipal`") && (NomeDoCampoNoBD != "`chaves_numero`") && (NomeDaPropriedade != "LocalChaves") && (NomeDaPropriedade != "Visita"))
                {

                    // The first item is added without a leading comma. The same pattern is used in
                    // the two builders below.
                    if (Campos == "")
                    {
                        Campos = NomeDoCampoNoBD;
                    }
                    else
                    {
                        Campos = Campos + "," + NomeDoCampoNoBD;
                    }

                    if (Valores == "")
                    {
                        Valores = ValorAtual;
                    }
                    else
                    {
                        Valores = Valores + "," + ValorAtual;
                    }


                    //Sentenca Atualiza
                    if (SentencaUpdate == "")
                    {
                        SentencaUpdate = NomeDoCampoNoBD + "=" + ValorAtual;
                    }
                    else
                    {
                        SentencaUpdate = SentencaUpdate + "," + NomeDoCampoNoBD + "=" + ValorAtual;
                    }
                }
            }

            varInsertUpdate = "";
            // Id 0 marks a record that has not been stored yet.
            if (SourceLaudoImovel.Id == 0)
            {

                varInsertUpdate = "INSERT INTO `imoveis_venda` (" + Campos + ") VALUES (" + Valores + ")";

            }
            else
            {
                // The Status pair is appended straight after SentencaUpdate, so at least one
                // column must pass the exclusion filter for the SET list to be well formed.
                varInsertUpdate = "UPDATE `imoveis_venda` SET " + SentencaUpdate + ",`Status`='transmitir' WHERE `id`= " + SourceLaudoImovel.Id.ToString() + "";

            }


            WebServiceWill varWebService = new WebServiceWill();
            // ValoresTexto supplies the values for every @Name placeholder written by the default
            // case. The reply is expected to be JSON text for an array of
            // RetornoInsertUpdateDelete.
            string varRetornoInsertUpdade = await varWebService.InsertUpdateDeleteWebService(varInsertUpdate, ValoresTexto);

            try
            {

                // Only the first element is read. For an update, the reply content is not checked
                // at all.
                RetornoInsertUpdateDelete[] resUpdate = JsonConvert.DeserializeObject <RetornoInsertUpdateDelete[]>(varRetornoInsertUpdade);

                if (resUpdate.Length != 0)
                {
                    if (SourceLaudoImovel.Id == 0)
                    {
                        if (resUpdate[0].UltimoId > 0)
                        {
                            // The code is built before it is written. FazCodigoAutomatico falls
                            // back to the plain id text on any failure, so
                            // AtualizaNovoCodigoNoLaudo always receives a value.
                            string codigoGerado = await FazCodigoAutomatico(resUpdate[0].UltimoId);
                            await AtualizaNovoCodigoNoLaudo(resUpdate[0].UltimoId, codigoGerado);
                        }
                        else
                        {
                            await this.DisplayActionSheet("Seu cadastro NÂO foi efetuado com sucesso! Tente novamnete ou entre em contato com ADMINISTRADOR do Software", "OK", null);
                            GravacaoSucesso = false;
                        }
                    }
                    
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // This catch covers JSON parsing, code generation and the code update, and it
                // shows the full exception text.
                await this.DisplayActionSheet("PROBLEMA CONEXÃO COM INTERNET: " + ex.ToString(), "OK", null);
                GravacaoSucesso = false;
            }
            return GravacaoSucesso;
        }

        private async Task<bool> AtualizaNovoCodigoNoLaudo(int varId, string varNovoCodigo)
        {
            bool GravacaoSucesso = true;
            string varInsertUpdate = "UPDATE `imoveis_venda` SET Codigo=@codigo WHERE `id`= " + varId.ToString() + "";
            WebServiceWill varWebService = new WebServiceWill();
            string varRetornoInsertUpdade = await varWebService.InsertUpdateDeleteWebService(varInsertUpdate, new Dictionary<string, object> { { "codigo", varNovoCodigo ?? "" } });

            try
            {

                RetornoInsertUpdateDelete[] resUpdate = JsonConvert.DeserializeObject<RetornoInsertUpdateDelete[]>(varRetornoInsertUpdade);

                if (resUpdate.Length != 0)
                {
                    if (resUpdate[0].registros_afetados > 0)
                    {
                        await this.DisplayActionSheet("LAUDO CADASTRADO COM SUCESSO! - REF.: " + varNovoCodigo, "OK", null);
                    }
                }
                
            }
            catch (Exception ex)
            {
                IsBusy = false;
                await this.DisplayActionSheet("PROBLEMA CONEXÃO COM INTERNET: " + ex.ToString(), "OK", null);
                GravacaoSucesso = false;
            }
            return GravacaoSucesso;
        }

        /// <summary>
        /// Loads the configuration rows for the sector group: only LOCAÇÃO rows, or every
        /// non-LOCAÇÃO row. It then narrows them by fewer and fewer criteria until a level matches.
        /// The code is prefix + optional bedroom count + id + suffix. Example: prefix " ap ",
        /// numero_quartos_faz_parte_codigo "S", NumeroQuartos 3, id 125, suffix "v" gives
        /// "AP3125V".
        /// </summary>
        private async Task<string> FazCodigoAutomatico(int _iDLaudo)
        {
            string varSql = "";
            if (SourceLaudoImovel.Setor == "LOCAÇÃO")
            {
                varSql = "SELECT * FROM codigo_imovel_configuracoes WHERE setor='LOCAÇÃO'";
            }
            else
            { 
                 varSql = "SELECT * FROM codigo_imovel_configuracoes WHERE setor<>'LOCAÇÃO'";
            }

            WebServiceWill varWebService = new WebServiceWill();

            try
            {
                string varRetornoSql = await varWebService.ConsultaGenericaWebService(varSql);
                CodigoImovelConfiguracoes[] varResultado = JsonConvert.DeserializeObject<CodigoImovelConfiguracoes[]>(varRetornoSql);

                // A null or empty result makes the plain id text the code.
                if (varResultado != null && varResultado.Count() > 0)
                {
                    List<CodigoImovelConfiguracoes> varResultadoFiltro = new List<CodigoImovelConfiguracoes>();

                    string varCodigoFormatado = "";
                    bool ContinuaFazerFiltros = true;
                    string varLancamentoNormal = "N";
                    // lancamento maps to "S" or "N". Unlike the other fields, this is compared
                    // without changing case.
                    if (SourceLaudoImovel.lancamento == true) { varLancamentoNormal = "S"; }

                    
                    //setor+tipo+subtipo+categoria+lancamento
                    if (ContinuaFazerFiltros)
                    {
                        // The other comparisons ignore case by uppercasing both sides, so these
                        // fields must be non-null on each row and on SourceLaudoImovel.
                        // ValidandoFormulario rejects a blank Setor, Tipo, SubTipo or Categoria
                        // before any save.
                        varResultadoFiltro = varResultado.Where(x => x.setor.ToUpper() == SourceLaudoImovel.Setor.ToUpper() &&
                                                                    x.tipo.ToUpper() == SourceLaudoImovel.Tipo.ToUpper() &&
                                                                    x.subtipo.ToUpper() == SourceLaudoImovel.SubTipo.ToUpper() &&
                                                                    x.categoria.ToUpper() == SourceLaudoImovel.Categoria.ToUpper() &&
                                                                    x.lancamento_normal == varLancamentoNormal
                                                                    ).ToList();
                        // Each less specific level runs only while ContinuaFazerFiltros is still
                        // true, meaning no earlier level found a row.
                        if (varResultadoFiltro.Count() > 0) { ContinuaFazerFiltros = false; }
                    }


                    //setor+tipo+subtipo+categoria
                    if (ContinuaFazerFiltros)
                    {
                        varResultadoFiltro = varResultado.Where(x => x.setor.ToUpper() == SourceLaudoImovel.Setor.ToUpper() &&
                                                                    x.tipo.ToUpper() == SourceLaudoImovel.Tipo.ToUpper() &&
                                                                    x.subtipo.ToUpper() == SourceLaudoImovel.SubTipo.ToUpper() &&
                                                                    x.categoria.ToUpper() == SourceLaudoImovel.Categoria.ToUpper()
                                                                    ).ToList();
                        if (varResultadoFiltro.Count() > 0) { ContinuaFazerFiltros = false; }
                    }


                    //setor+tipo+subtipo
                    if (ContinuaFazerFiltros)
                    {
                        varResultadoFiltro = varResultado.Where(x => x.setor.ToUpper() == SourceLaudoImovel.Setor.ToUpper() &&
                                                                    x.tipo.ToUpper() == SourceLaudoImovel.Tipo.ToUpper() &&
                                                                    x.subtipo.ToUpper() == SourceLaudoImovel.SubTipo.ToUpper()
                                                                    ).ToList();
                        if (varResultadoFiltro.Count() > 0) { ContinuaFazerFiltros = false; }
                    }


                    //setor+tipo
                    if (ContinuaFazerFiltros)
                    {
                        varResultadoFiltro = varResultado.Where(x => x.setor.ToUpper() == SourceLaudoImovel.Setor.ToUpper() &&
                                                                    x.tipo.ToUpper() == SourceLaudoImovel.Tipo.ToUpper()
                                                                    ).ToList();
                        if (varResultadoFiltro.Count() > 0) { ContinuaFazerFiltros = false; }
                    }

                    //setor
                    if (ContinuaFazerFiltros)
                    {
                        // For LOCAÇÃO the query already limits the sector. For other sectors the
                        // query returns every non-LOCAÇÃO row, so this level narrows to the exact
                        // sector, such as VENDA versus CORRETAGEM.
                        varResultadoFiltro = varResultado.Where(x => x.setor.ToUpper() == SourceLaudoImovel.Setor.ToUpper()
                                                                    ).ToList();
                        if (varResultadoFiltro.Count() > 0) { ContinuaFazerFiltros = false; }
                    }


                    // When several rows match, the first in the order the server returned them is
                    // used. When none match even by sector, execution falls through and the plain
                    // id is returned.
                    if (varResultadoFiltro.Count() > 0)
                    {
                        varCodigoFormatado = varResultadoFiltro[0].prefixo_codigo_imovel.ToUpper().Trim();
                        // Only an exact "S" adds the bedroom count.
                        if (varResultadoFiltro[0].numero_quartos_faz_parte_codigo == "S")
                        {
                            varCodigoFormatado = varCodigoFormatado + SourceLaudoImovel.NumeroQuartos.ToString();
                        }
                        varCodigoFormatado = varCodigoFormatado + _iDLaudo.ToString();
                        varCodigoFormatado = varCodigoFormatado + varResultadoFiltro[0].sufixo_codigo_imovel.ToUpper().Trim();

                        return varCodigoFormatado;
                        

                    }
                }
                else
                {
                    return _iDLaudo.ToString();
                }
                return _iDLaudo.ToString();
            }
            catch (Exception ex)
            {
                // Besides showing the error, this clears the duplicate-address flag and hides its
                // warning. It returns the id text so the caller still writes a code.
                IsBusy = false;
                await this.DisplayActionSheet("PROBLEMA COM CONEXÃO DE INTERNET: " + ex.ToString(), "OK", null);
                varImovelJaExiste = false;
                fraAvisoEndRepetido.IsVisible = false;
                return _iDLaudo.ToString();
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order and returns false at the first failure, showing one
        /// message that starts with "ERRO: ". The duplicate-address flag is checked before any
        /// field.
        /// </summary>
        private async Task<bool> ValidandoFormulario()
        {
            string varMsgErro = "ERRO: ";
           
            if (varImovelJaExiste == true)
            {
                varMsgErro = varMsgErro + "Endereço digitado já existe no cadastro! Por favor verifique o mesmo.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.Setor))
            {
                varMsgErro = varMsgErro + "SETOR não foi escolhido! Por favor verifique o mesmo.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.Operacao))
            {
                varMsgErro = varMsgErro + "STATUS não foi escolhido! Por favor verifique o mesmo.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.Tipo))
            {
                varMsgErro = varMsgErro + "TIPO não foi escolhido! Por favor verifique o mesmo.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.SubTipo))
            {
                varMsgErro = varMsgErro + "SUB-TIPO não foi escolhido! Por favor verifique o mesmo.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.Categoria))
            {
                varMsgErro = varMsgErro + "CATEGORIA não foi escolhida! Por favor verifique a mesma.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.Logradouro))
            {
                varMsgErro = varMsgErro + "ENDEREÇO não foi informado! Por favor verifique o mesmo.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.Cep))
            {
                varMsgErro = varMsgErro + "CEP não foi informado! Por favor verifique o mesmo.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.Proprietario))
            {
                varMsgErro = varMsgErro + "NOME DO PROPRIETÁRIO não foi informado! Por favor verifique o mesmo.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            // ValorSemTaxas is set when txtValor loses focus. Text that fails to parse sets it to
            // 0, so this check rejects it along with negative values.
            if (SourceLaudoImovel.ValorSemTaxas <= 0)
            {
                varMsgErro = varMsgErro + "VALOR DO IMÓVEL não foi informado! Por favor verifique o mesmo.";
                await this.DisplayActionSheet(varMsgErro, "OK", null);
                varMsgErro = "";
                return false;
            }

            return true;
        }

        /// <summary>
        /// The owner section is shown only when UsuarioVerProprietario is "S" and either the login
        /// matches one of the four opcionista names or PoderVerProprietarioTodosImoveis is "S".
        /// Names are compared after trimming and uppercasing. The indexer reads require the Login
        /// and the two permission keys to be present in Application.Current.Properties.
        /// </summary>
        public void PermissoesParaVisualizarDados()
        {
            if (Application.Current.Properties["UsuarioVerProprietario"].ToString() == "S")
            {

                bool varLiberarVisualizacaoProprietario = false;

                // A null opcionista gives null through ?. and never equals the login text, so the
                // next name is tried.
                if (Application.Current.Properties["Login"].ToString().Trim().ToUpper() == SourceLaudoImovel.opcionista1?.Trim().ToUpper())
                {
                    varLiberarVisualizacaoProprietario = true;
                }
                else if (Application.Current.Properties["Login"].ToString().Trim().ToUpper() == SourceLaudoImovel.opcionista2?.Trim().ToUpper())
                {
                    varLiberarVisualizacaoProprietario = true;
                }
                else if (Application.Current.Properties["Login"].ToString().Trim().ToUpper() == SourceLaudoImovel.opcionista3?.Trim().ToUpper())
                {
                    varLiberarVisualizacaoProprietario = true;
                }
                else if (Application.Current.Properties["Login"].ToString().Trim().ToUpper() == SourceLaudoImovel.opcionista4?.Trim().ToUpper())
                {
                    varLiberarVisualizacaoProprietario = true;
                }



                if (Application.Current.Properties["PoderVerProprietarioTodosImoveis"].ToString() == "S")
                {
                    varLiberarVisualizacaoProprietario = true;
                }

                if (varLiberarVisualizacaoProprietario == true)
                {
                    stkProprietario.IsVisible = true;
                }
                else
                {
                    stkProprietario.IsVisible = false;
                }
            }
            else
            {
                stkProprietario.IsVisible = false;
            }
        }



        void OnFinancialTextChanged(object sender, TextChangedEventArgs e)
        {
        }
        void txtValor_Unfocused(object sender, FocusEventArgs e)
        {
            // With invariant culture and NumberStyles.Float, "1500.50" gives 1500.5. "1.500,50"
            // fails, and the out value of 0 overwrites the stored amount. The same applies to
            // condominium and IPTU.
            double.TryParse(txtValor.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value);
            SourceLaudoImovel.ValorSemTaxas = value;
        }
        void txtCondominio_Unfocused(object sender, FocusEventArgs e)
        {
            double.TryParse(txtCondominio.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value);
            SourceLaudoImovel.ValorCondominio = value;
        }
        void txtIptu_Unfocused(object sender, FocusEventArgs e)
        {
            double.TryParse(txtIptu.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value);
            SourceLaudoImovel.ValorIptu = value;
        }

        void txtSetor_Focused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the status group from scratch whenever the sector changes. The one label
        /// instance is added in whichever branch runs. For "DISPONÍVEL" the Value (P/ALUGUEL or
        /// P/VENDA) differs from the shown Text. LOCAÇÃO is matched with exact case, while VENDA
        /// and CORRETAGEM ignore case. Any other sector leaves the group empty.
        /// </summary>
        void SelecaoSetor(object sender, System.EventArgs e)
        {
            optGrupoSituacao.Children.Clear();

            Label label = new Label { Text = "STATUS", TextColor = Color.Blue, FontSize = 12 };
            string varEscolhaSetor = "";
            varEscolhaSetor = optGrupoSetor.SelectedItem.ToString();
            if (varEscolhaSetor == "LOCAÇÃO")
            {
                RadioButton RadioButton3 = new RadioButton { Text = "DISPONÍVEL", Value = "P/ALUGUEL" };
                RadioButton RadioButton4 = new RadioButton { Text = "ALUGADO", Value = "ALUGADO" };
                RadioButton RadioButton5 = new RadioButton { Text = "FORA DE ALUGUEL", Value = "FORA DE ALUGUEL" };
                RadioButton RadioButton6 = new RadioButton { Text = "SUSPENSO", Value = "SUSPENSO" };
                optGrupoSituacao.Children.Add(label);
                optGrupoSituacao.Children.Add(RadioButton3);
                optGrupoSituacao.Children.Add(RadioButton4);
                optGrupoSituacao.Children.Add(RadioButton5);
                optGrupoSituacao.Children.Add(RadioButton6);
            }
            else if (varEscolhaSetor.ToUpper() == "VENDA" || varEscolhaSetor.ToUpper() == "CORRETAGEM")
            {
                RadioButton RadioButton3 = new RadioButton { Text = "DISPONÍVEL", Value = "P/VENDA" };
                RadioButton RadioButton4 = new RadioButton { Text = "VENDIDO", Value = "VENDIDO" };
                RadioButton RadioButton5 = new RadioButton { Text = "FORA DE VENDA", Value = "FORA DE VENDA" };
                RadioButton RadioButton6 = new RadioButton { Text = "SUSPENSO", Value = "SUSPENSO" };
                optGrupoSituacao.Children.Add(label);
                optGrupoSituacao.Children.Add(RadioButton3);
                optGrupoSituacao.Children.Add(RadioButton4);
                optGrupoSituacao.Children.Add(RadioButton5);
                optGrupoSituacao.Children.Add(RadioButton6);
            }
        }

        /// <summary>
        /// Puts the form into edit mode: sets Editavel and cheEditar, enables saving, and disables
        /// editing again and btnColar. Editavel itself is never written to the database.
        /// </summary>
        void btnEditar_Clicked(object sender, System.EventArgs e)
        {
            SourceLaudoImovel.Editavel = true;
            cheEditar.IsChecked = true;

            btnEditar.IsEnabled = false;

            btnSalvar.IsEnabled = true;

            btnColar.IsEnabled = false;

        }

        void txtFixoResidencialProprietario_Focused(object sender, FocusEventArgs e)
        {
            // A blank phone field gets "21" when focused. The matching unfocus handler clears it
            // if the trimmed text is still exactly "21", so an untouched field is saved as ''
            // rather than "21". The commercial and mobile fields follow the same pair of rules.
            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.ProprietarioTelefoneResidencial))
            {
                SourceLaudoImovel.ProprietarioTelefoneResidencial = "21";
            }
        }

        void txtFixoResidencialProprietario_Unfocused(object sender, FocusEventArgs e)
        {
            if (SourceLaudoImovel.ProprietarioTelefoneResidencial.Trim() == "21")
            {
                SourceLaudoImovel.ProprietarioTelefoneResidencial = "";
            }
        }

        void txtFixoComercialProprietario_Focused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.ProprietarioTelefoneComercial))
            {
                SourceLaudoImovel.ProprietarioTelefoneComercial = "21";
            }
        }

        void txtFixoComercialProprietario_Unfocused(object sender, FocusEventArgs e)
        {
            if (SourceLaudoImovel.ProprietarioTelefoneComercial.Trim() == "21")
            {
                SourceLaudoImovel.ProprietarioTelefoneComercial = "";
            }
        }

        void txtCelularProprietario_Focused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(SourceLaudoImovel.ProprietarioTelefoneCelular))
            {
                SourceLaudoImovel.ProprietarioTelefoneCelular = "21";
            }
        }

        void txtCelularProprietario_Unfocused(object sender, FocusEventArgs e)
        {
            if (SourceLaudoImovel.ProprietarioTelefoneCelular.Trim() == "21")
            {
                SourceLaudoImovel.ProprietarioTelefoneCelular = "";
            }
        }

        void comOpcionista1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Each picker copies the chosen User's Nome into its opcionista slot.
            // PermissoesParaVisualizarDados compares these names with the login.
            var picker = sender as Picker;
            var SourceOpcionista = picker.SelectedItem as User;
            SourceLaudoImovel.opcionista1 = SourceOpcionista.Nome.ToString();
        }

        void comOpcionista2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SourceLaudoImovel.opcionista2 = ((sender as Picker).SelectedItem as User).Nome.ToString();
        }

        void comOpcionista3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SourceLaudoImovel.opcionista3 = ((sender as Picker).SelectedItem as User).Nome.ToString();
        }

        void comOpcionista4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SourceLaudoImovel.opcionista4 = ((sender as Picker).SelectedItem as User).Nome.ToString();
        }
    }
}
