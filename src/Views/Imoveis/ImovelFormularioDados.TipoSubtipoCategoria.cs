/*
 * Fills three radio-button groups, for property type, sub-type and category, by clearing a group
 * and rebuilding its children from fixed string lists. The argument picks the level. The type
 * level needs no prior state, the sub-type level reads the type group's selection, and the
 * category level reads both selections, so the levels are loaded in that order as the user picks.
 * Each group gets a blue caption label first, then one button per option whose Text and Value end
 * up as the same upper-case string. Those strings are the keys the lower levels compare against.
 * Reloading sub-types also empties the category group.
 */
using Xamarin.Forms;

namespace ImoCorretor.Views.Imoveis
{
    public partial class ImovelFormularioDados : ContentPage
    {
        /// <summary>
        /// Tipo is upper-cased before matching, so "Subtipo" and "SUBTIPO" both load the sub-type
        /// level. A value other than the three level names matches no case and the method returns
        /// with every group untouched. A null Tipo throws on the ToUpper call before any group is
        /// changed.
        /// </summary>
        private void CarregaTipoSubtipoCategoria(string Tipo)
        {
            // Locals declared directly in a switch section are scoped to the whole switch block,
            // so every label and button variable in the TIPO and SUBTIPO sections needs a name no
            // other section uses. The if blocks under CATEGORIA are nested blocks, which is what
            // lets each of them reuse names such as rBtnCategPadrao.
            switch (Tipo.ToUpper())
            {
                // The type level depends on nothing selected elsewhere: every call yields the same
                // caption and the same six buttons.
                case "TIPO":
                    // Clearing first makes repeated calls harmless. Calling TIPO twice still
                    // leaves one caption and six buttons, not a caption and twelve buttons.
                    optGrupoTipoImovel.Children.Clear();
                    // The caption is a plain Label placed as the group's first child, ahead of the
                    // buttons. The same blue, size-12 style is written out for all 32 captions in
                    // this method, so a style change has to be made at each of them.
                    Label labelTipo = new Label();
                    labelTipo.Text = "TIPO";
                    labelTipo.TextColor = Color.Blue;
                    labelTipo.FontSize = 12;
                    // Each type button gets a display Text and a Value. The six Value strings here
                    // are exactly the keys the SUBTIPO branch switches on and the CATEGORIA branch
                    // compares, so renaming one means changing those matches as well.
                    Plugin.InputKit.Shared.Controls.RadioButton rBtnApartamento = new Plugin.InputKit.Shared.Controls.RadioButton();
                    rBtnApartamento.Text = "Apartamento";
                    rBtnApartamento.Value = "APARTAMENTO";
                    Plugin.InputKit.Shared.Controls.RadioButton rBtnCasa = new Plugin.InputKit.Shared.Controls.RadioButton();
                    rBtnCasa.Text = "Casa";
                    rBtnCasa.Value = "CASA";
                    Plugin.InputKit.Shared.Controls.RadioButton rBtnTerreno = new Plugin.InputKit.Shared.Controls.RadioButton();
                    rBtnTerreno.Text = "Terreno";
                    rBtnTerreno.Value = "TERRENO";
                    Plugin.InputKit.Shared.Controls.RadioButton rBtnRural = new Plugin.InputKit.Shared.Controls.RadioButton();
                    rBtnRural.Text = "Rural";
                    rBtnRural.Value = "RURAL";
                    Plugin.InputKit.Shared.Controls.RadioButton rBtnFlat = new Plugin.InputKit.Shared.Controls.RadioButton();
                    // Worked case: Text starts as "Flat/Aparthotel" and Value as
                    // "FLAT/APARTHOTEL". The upper-casing step below turns the Text into
                    // "FLAT/APARTHOTEL", so both strings carry the key that SUBTIPO matches.
                    rBtnFlat.Text = "Flat/Aparthotel";
                    rBtnFlat.Value = "FLAT/APARTHOTEL";
                    Plugin.InputKit.Shared.Controls.RadioButton rBtnIndustrial = new Plugin.InputKit.Shared.Controls.RadioButton();
                    rBtnIndustrial.Text = "Comercial/Industrial";
                    rBtnIndustrial.Value = "COMERCIAL/INDUSTRIAL";

                    // Upper-casing the six Texts makes each one equal to its Value. The type
                    // selection read later then compares equal to the SUBTIPO cases whichever of
                    // the two strings the group reports. The Values were written in upper case to
                    // begin with, so they need no such step.
                    rBtnApartamento.Text = rBtnApartamento.Text.ToUpper();
                    rBtnCasa.Text = rBtnCasa.Text.ToUpper();
                    rBtnTerreno.Text = rBtnTerreno.Text.ToUpper();
                    rBtnRural.Text = rBtnRural.Text.ToUpper();
                    rBtnFlat.Text = rBtnFlat.Text.ToUpper();
                    rBtnIndustrial.Text = rBtnIndustrial.Text.ToUpper();

                    // The caption goes in first, so it sits above the options. The buttons follow
                    // in the order they were created.
                    optGrupoTipoImovel.Children.Add(labelTipo);
                    optGrupoTipoImovel.Children.Add(rBtnApartamento);
                    optGrupoTipoImovel.Children.Add(rBtnCasa);
                    optGrupoTipoImovel.Children.Add(rBtnTerreno);
                    optGrupoTipoImovel.Children.Add(rBtnRural);
                    optGrupoTipoImovel.Children.Add(rBtnFlat);
                    optGrupoTipoImovel.Children.Add(rBtnIndustrial);
                    break;

                // The sub-type level rebuilds its group from the type currently selected. Its
                // result therefore depends on TIPO having run and the user having chosen one of
                // those six buttons.
                case "SUBTIPO":
                    // Both lower groups are emptied before anything is read. So when the selected
                    // type matches no case below, the sub-type group ends up empty, and no
                    // category list built for an earlier sub-type remains.
                    optGrupoSubTipoImovel.Children.Clear();
                    optGrupoCategoria.Children.Clear();

                    // SelectedItem is read without a null check, so this branch expects a type to
                    // be chosen already; with nothing selected, the ToString call throws. A type
                    // string outside the six cases falls through the inner switch, leaving both
                    // groups empty.
                    switch (optGrupoTipoImovel.SelectedItem.ToString().ToUpper())
                    {
                        case "APARTAMENTO":
                            // For APARTAMENTO: a caption and three sub-types. Their Values LOFT,
                            // APARTAMENTO PADRÃO and KITCHENETTE/CONJUGADOS are each tested by one
                            // CATEGORIA pair further down.
                            Label labelSubTipoApto = new Label();
                            labelSubTipoApto.Text = "SUB-TIPO";
                            labelSubTipoApto.TextColor = Color.Blue;
                            labelSubTipoApto.FontSize = 12;
                            // From here on, every button's Text is written already upper-case and
                            // identical to its Value, so no separate upper-casing pass is needed
                            // as in the TIPO branch.
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnLoft = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnLoft.Text = "LOFT";
                            rBtnLoft.Value = "LOFT";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnAptoPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnAptoPadrao.Text = "APARTAMENTO PADRÃO";
                            rBtnAptoPadrao.Value = "APARTAMENTO PADRÃO";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnConjugado = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnConjugado.Text = "KITCHENETTE/CONJUGADOS";
                            rBtnConjugado.Value = "KITCHENETTE/CONJUGADOS";

                            // Sub-type children go only into the sub-type group. The category
                            // group was cleared above and stays empty until the CATEGORIA level
                            // runs.
                            optGrupoSubTipoImovel.Children.Add(labelSubTipoApto);
                            optGrupoSubTipoImovel.Children.Add(rBtnLoft);
                            optGrupoSubTipoImovel.Children.Add(rBtnAptoPadrao);
                            optGrupoSubTipoImovel.Children.Add(rBtnConjugado);

                            // This break leaves only the inner switch. Control then reaches the
                            // outer break that ends the SUBTIPO section.
                            break;
                        
                        case "CASA":
                            // CASA offers three sub-types. In the CATEGORIA branch all three lead
                            // to the same three choices: SOBRADO/DUPLEX, SOBRADO/TRIPLEX and
                            // TÉRREA.
                            Label labelTipoCasa = new Label();
                            labelTipoCasa.Text = "SUB-TIPO";
                            labelTipoCasa.TextColor = Color.Blue;
                            labelTipoCasa.FontSize = 12;
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnCasaCondominio = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnCasaCondominio.Text = "CASA DE CONDOMÍNIO";
                            rBtnCasaCondominio.Value = "CASA DE CONDOMÍNIO";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnCasaVila = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnCasaVila.Text = "CASA DE VILA";
                            rBtnCasaVila.Value = "CASA DE VILA";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnCasaPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnCasaPadrao.Text = "CASA PADRÃO";
                            rBtnCasaPadrao.Value = "CASA PADRÃO";

                            optGrupoSubTipoImovel.Children.Add(labelTipoCasa);
                            optGrupoSubTipoImovel.Children.Add(rBtnCasaCondominio);
                            optGrupoSubTipoImovel.Children.Add(rBtnCasaVila);
                            optGrupoSubTipoImovel.Children.Add(rBtnCasaPadrao);

                            break;

                        case "TERRENO":
                            optGrupoSubTipoImovel.Children.Clear();
                            optGrupoCategoria.Children.Clear();

                            // TERRENO offers two sub-types, TERRENO PADRÃO and
                            // LOTEAMENTO/CONDOMÍNIO. Both lead to a single PADRÃO category.
                            Label labelSubTipoTerreno = new Label();
                            labelSubTipoTerreno.Text = "SUB-TIPO";
                            labelSubTipoTerreno.TextColor = Color.Blue;
                            labelSubTipoTerreno.FontSize = 12;
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnTerrenoPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnTerrenoPadrao.Text = "TERRENO PADRÃO";
                            rBtnTerrenoPadrao.Value = "TERRENO PADRÃO";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnLoteamentoCondominio = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnLoteamentoCondominio.Text = "LOTEAMENTO/CONDOMÍNIO";
                            rBtnLoteamentoCondominio.Value = "LOTEAMENTO/CONDOMÍNIO";

                            optGrupoSubTipoImovel.Children.Add(labelSubTipoTerreno);
                            optGrupoSubTipoImovel.Children.Add(rBtnTerrenoPadrao);
                            optGrupoSubTipoImovel.Children.Add(rBtnLoteamentoCondominio);

                            break;

                        case "RURAL":
                            // RURAL has four sub-types, each leading to a single PADRÃO category.
                            // The accented Values CHÁCARA and SÍTIO must stay identical, accents
                            // included, to the strings in their CATEGORIA pairs, since those tests
                            // are plain string equality.
                            Label labelSubTipoRural = new Label();
                            labelSubTipoRural.Text = "SUB-TIPO";
                            labelSubTipoRural.TextColor = Color.Blue;
                            labelSubTipoRural.FontSize = 12;
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnChacara = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnChacara.Text = "CHÁCARA";
                            rBtnChacara.Value = "CHÁCARA";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnSitio = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnSitio.Text = "SÍTIO";
                            rBtnSitio.Value = "SÍTIO";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnFazenda = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnFazenda.Text = "FAZENDA";
                            rBtnFazenda.Value = "FAZENDA";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnHaras = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnHaras.Text = "HARAS";
                            rBtnHaras.Value = "HARAS";

                            optGrupoSubTipoImovel.Children.Add(labelSubTipoRural);
                            optGrupoSubTipoImovel.Children.Add(rBtnChacara);
                            optGrupoSubTipoImovel.Children.Add(rBtnSitio);
                            optGrupoSubTipoImovel.Children.Add(rBtnFazenda);
                            optGrupoSubTipoImovel.Children.Add(rBtnHaras);

                            break;

                        case "FLAT/APARTHOTEL":
                            // FLAT/APARTHOTEL has only one sub-type, FLAT. The group still gets
                            // its caption and a button, so the user makes an explicit pick before
                            // the CATEGORIA level can match the FLAT pair.
                            Label labelSubTipoFlat = new Label();
                            labelSubTipoFlat.Text = "SUB-TIPO";
                            labelSubTipoFlat.TextColor = Color.Blue;
                            labelSubTipoFlat.FontSize = 12;
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnFlats = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnFlats.Text = "FLAT";
                            rBtnFlats.Value = "FLAT";

                            optGrupoSubTipoImovel.Children.Add(labelSubTipoFlat);
                            optGrupoSubTipoImovel.Children.Add(rBtnFlats);
                            break;

                        case "COMERCIAL/INDUSTRIAL":
                            // COMERCIAL/INDUSTRIAL has twelve sub-types, the longest list here. In
                            // CATEGORIA, CASA COMERCIAL leads to three choices and each of the
                            // other eleven to PADRÃO alone.
                            Label labelSubTipoIndustrial = new Label();
                            labelSubTipoIndustrial.Text = "SUB-TIPO";
                            labelSubTipoIndustrial.TextColor = Color.Blue;
                            labelSubTipoIndustrial.FontSize = 12;
                            // Each Value here is the exact sub-type string its CATEGORIA pair
                            // tests. For example, BOX/GARAGEM reappears in the pair that builds a
                            // single PADRÃO option.
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnBox = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnBox.Text = "BOX/GARAGEM";
                            rBtnBox.Value = "BOX/GARAGEM";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnPredio = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnPredio.Text = "PRÉDIO INTEIRO";
                            rBtnPredio.Value = "PRÉDIO INTEIRO";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnConjuntoComercial = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnConjuntoComercial.Text = "CONJUNTO COMERCIAL/SALA";
                            rBtnConjuntoComercial.Value = "CONJUNTO COMERCIAL/SALA";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnCasaCom = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnCasaCom.Text = "CASA COMERCIAL";
                            rBtnCasaCom.Value = "CASA COMERCIAL";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnLojaShopping = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnLojaShopping.Text = "LOJA DE SHOPPING/CENTRO COMERCIAL";
                            rBtnLojaShopping.Value = "LOJA DE SHOPPING/CENTRO COMERCIAL";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnLojaSalao = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnLojaSalao.Text = "LOJA/SALÃO";
                            rBtnLojaSalao.Value = "LOJA/SALÃO";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnGalpao = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnGalpao.Text = "GALPÃO/DEPÓSITO/ARMAZÉM";
                            rBtnGalpao.Value = "GALPÃO/DEPÓSITO/ARMAZÉM";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnStudio = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnStudio.Text = "STUDIO";
                            rBtnStudio.Value = "STUDIO";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnHotel = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnHotel.Text = "HOTEL";
                            rBtnHotel.Value = "HOTEL";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnMotel = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnMotel.Text = "MOTEL";
                            rBtnMotel.Value = "MOTEL";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnPousada = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnPousada.Text = "POUSADA/CHALÉ";
                            rBtnPousada.Value = "POUSADA/CHALÉ";
                            Plugin.InputKit.Shared.Controls.RadioButton rBtnIndustria = new Plugin.InputKit.Shared.Controls.RadioButton();
                            rBtnIndustria.Text = "INDÚSTRIA";
                            rBtnIndustria.Value = "INDÚSTRIA";

                            // The buttons are added in the order created, which gives their
                            // on-screen order. The caption stays first, as in every group.
                            optGrupoSubTipoImovel.Children.Add(labelSubTipoIndustrial);
                            optGrupoSubTipoImovel.Children.Add(rBtnBox);
                            optGrupoSubTipoImovel.Children.Add(rBtnPredio);
                            optGrupoSubTipoImovel.Children.Add(rBtnConjuntoComercial);
                            optGrupoSubTipoImovel.Children.Add(rBtnCasaCom);
                            optGrupoSubTipoImovel.Children.Add(rBtnLojaShopping);
                            optGrupoSubTipoImovel.Children.Add(rBtnLojaSalao);
                            optGrupoSubTipoImovel.Children.Add(rBtnGalpao);
                            optGrupoSubTipoImovel.Children.Add(rBtnStudio);
                            optGrupoSubTipoImovel.Children.Add(rBtnHotel);
                            optGrupoSubTipoImovel.Children.Add(rBtnMotel);
                            optGrupoSubTipoImovel.Children.Add(rBtnPousada);
                            optGrupoSubTipoImovel.Children.Add(rBtnIndustria);

                            break;
                    }
                    // This break leaves the outer switch, ending the SUBTIPO level; the breaks
                    // inside the nested switch only leave that inner switch.
                    break;

                // TipoImovel holds the selected type and SubTipoImovel the selected sub-type. A
                // missing selection becomes an empty string, so no pair below matches and the
                // method returns without error.
                case "CATEGORIA":
                    // The type is read again from the type group instead of being passed in, so
                    // the pairs below test what that group reports at the moment of the call. If
                    // the type changed without a SUBTIPO reload, the selected sub-type can belong
                    // to another type, for example CASA with LOFT. Such a pair matches no block
                    // below.
                    string TipoImovel = "";
                
                    if (optGrupoTipoImovel.SelectedItem != null)
                    {
                        TipoImovel = optGrupoTipoImovel.SelectedItem.ToString();
                    }

                    string SubTipoImovel = "";
                    if (optGrupoSubTipoImovel.SelectedItem != null)
                    {
                        SubTipoImovel = optGrupoSubTipoImovel.SelectedItem.ToString();
                    }

                    // The pairs are tested in sequence, and each matching block ends with a break
                    // that exits the whole outer switch, so at most one block runs per call. Each
                    // block clears the category group inside itself. When no pair matches, the
                    // category buttons already shown are left as they were.
                    if (TipoImovel.ToUpper() == "APARTAMENTO" && SubTipoImovel.ToUpper() == "LOFT")
                    {
                        optGrupoCategoria.Children.Clear();

                        // Category Values repeat across blocks: PADRÃO appears in 22 of the 25.
                        // The category value on its own does not tell which type and sub-type it
                        // was chosen under.
                        Label labelCategLoft = new Label();
                        labelCategLoft.Text = "CATEGORIA";
                        labelCategLoft.TextColor = Color.Blue;
                        labelCategLoft.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategDuplex = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategDuplex.Text = "DUPLEX";
                        rBtnCategDuplex.Value = "DUPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategTriplex = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategTriplex.Text = "TRIPLEX";
                        rBtnCategTriplex.Value = "TRIPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategLoft);
                        optGrupoCategoria.Children.Add(rBtnCategDuplex);
                        optGrupoCategoria.Children.Add(rBtnCategTriplex);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        // This break exits the outer switch, not just the if, so the remaining 24
                        // tests are skipped.
                        break;
                    }

                    // Worked trace: with APARTAMENTO and APARTAMENTO PADRÃO selected, the LOFT
                    // test fails and this one matches. It builds the widest list in the method,
                    // six options, then breaks.
                    if (TipoImovel.ToUpper() == "APARTAMENTO" && SubTipoImovel.ToUpper() == "APARTAMENTO PADRÃO")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategAPadrao = new Label();
                        labelCategAPadrao.Text = "CATEGORIA";
                        labelCategAPadrao.TextColor = Color.Blue;
                        labelCategAPadrao.FontSize = 12;
                        // COBERTURA is created first here, so the on-screen order starts with it.
                        // DUPLEX, TRIPLEX and PADRÃO, which the LOFT block also offers, come in a
                        // different position than in that block.
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategCobertura = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategCobertura.Text = "COBERTURA";
                        rBtnCategCobertura.Value = "COBERTURA";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategDuplex1 = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategDuplex1.Text = "DUPLEX";
                        rBtnCategDuplex1.Value = "DUPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategTriplex1 = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategTriplex1.Text = "TRIPLEX";
                        rBtnCategTriplex1.Value = "TRIPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategCoberturaDup = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategCoberturaDup.Text = "COBERTURA DUPLEX";
                        rBtnCategCoberturaDup.Value = "COBERTURA DUPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategCoberturaTrip = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategCoberturaTrip.Text = "COBERTURA TRIPLEX";
                        rBtnCategCoberturaTrip.Value = "COBERTURA TRIPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao1 = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao1.Text = "PADRÃO";
                        rBtnCategPadrao1.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategAPadrao);
                        optGrupoCategoria.Children.Add(rBtnCategCobertura);
                        optGrupoCategoria.Children.Add(rBtnCategDuplex1);
                        optGrupoCategoria.Children.Add(rBtnCategTriplex1);
                        optGrupoCategoria.Children.Add(rBtnCategCoberturaDup);
                        optGrupoCategoria.Children.Add(rBtnCategCoberturaTrip);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao1);

                        break;
                    }

                    // KITCHENETTE/CONJUGADOS is compared as a whole string, slash included. A
                    // change to the SUBTIPO Value would have to be mirrored here for this pair to
                    // match.
                    if (TipoImovel.ToUpper() == "APARTAMENTO" && SubTipoImovel.ToUpper() == "KITCHENETTE/CONJUGADOS")
                    {
                        // A one-option list still gets its caption, so the category group never
                        // shows a lone button without a heading.
                        optGrupoCategoria.Children.Clear();

                        Label labelCategConjugado = new Label();
                        labelCategConjugado.Text = "CATEGORIA";
                        labelCategConjugado.TextColor = Color.Blue;
                        labelCategConjugado.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategConjugado);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // Worked trace: CASA with CASA DE VILA fails the three APARTAMENTO tests and
                    // this CASA DE CONDOMÍNIO test, then matches the next block. The three CASA
                    // blocks build identical lists but stand as separate pairs, so editing one
                    // sub-type's choices leaves the other two unchanged.
                    if (TipoImovel.ToUpper() == "CASA" && SubTipoImovel.ToUpper() == "CASA DE CONDOMÍNIO")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategCasaCondominio = new Label();
                        labelCategCasaCondominio.Text = "CATEGORIA";
                        labelCategCasaCondominio.TextColor = Color.Blue;
                        labelCategCasaCondominio.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategSobradoDup = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategSobradoDup.Text = "SOBRADO/DUPLEX";
                        rBtnCategSobradoDup.Value = "SOBRADO/DUPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategSobradoTrip = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategSobradoTrip.Text = "SOBRADO/TRIPLEX";
                        rBtnCategSobradoTrip.Value = "SOBRADO/TRIPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategTerrea = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategTerrea.Text = "TÉRREA";
                        rBtnCategTerrea.Value = "TÉRREA";

                        optGrupoCategoria.Children.Add(labelCategCasaCondominio);
                        optGrupoCategoria.Children.Add(rBtnCategSobradoDup);
                        optGrupoCategoria.Children.Add(rBtnCategSobradoTrip);
                        optGrupoCategoria.Children.Add(rBtnCategTerrea);

                        break;
                    }

                    // Same three choices as the CASA DE CONDOMÍNIO block; only the sub-type string
                    // in the test differs.
                    if (TipoImovel.ToUpper() == "CASA" && SubTipoImovel.ToUpper() == "CASA DE VILA")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategCasaVila = new Label();
                        labelCategCasaVila.Text = "CATEGORIA";
                        labelCategCasaVila.TextColor = Color.Blue;
                        labelCategCasaVila.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategSobradoDup = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategSobradoDup.Text = "SOBRADO/DUPLEX";
                        rBtnCategSobradoDup.Value = "SOBRADO/DUPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategSobradoTrip = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategSobradoTrip.Text = "SOBRADO/TRIPLEX";
                        rBtnCategSobradoTrip.Value = "SOBRADO/TRIPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategTerrea = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategTerrea.Text = "TÉRREA";
                        rBtnCategTerrea.Value = "TÉRREA";

                        optGrupoCategoria.Children.Add(labelCategCasaVila);
                        optGrupoCategoria.Children.Add(rBtnCategSobradoDup);
                        optGrupoCategoria.Children.Add(rBtnCategSobradoTrip);
                        optGrupoCategoria.Children.Add(rBtnCategTerrea);

                        break;
                    }

                    // This is the last CASA pair. With CASA selected and no sub-type, or one
                    // outside these three, no block matches and the category group keeps its
                    // current children.
                    if (TipoImovel.ToUpper() == "CASA" && SubTipoImovel.ToUpper() == "CASA PADRÃO")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategCasaPadrao = new Label();
                        labelCategCasaPadrao.Text = "CATEGORIA";
                        labelCategCasaPadrao.TextColor = Color.Blue;
                        labelCategCasaPadrao.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategSobradoDup = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategSobradoDup.Text = "SOBRADO/DUPLEX";
                        rBtnCategSobradoDup.Value = "SOBRADO/DUPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategSobradoTrip = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategSobradoTrip.Text = "SOBRADO/TRIPLEX";
                        rBtnCategSobradoTrip.Value = "SOBRADO/TRIPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategTerrea = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategTerrea.Text = "TÉRREA";
                        rBtnCategTerrea.Value = "TÉRREA";

                        optGrupoCategoria.Children.Add(labelCategCasaPadrao);

                        optGrupoCategoria.Children.Add(rBtnCategSobradoDup);
                        optGrupoCategoria.Children.Add(rBtnCategSobradoTrip);
                        optGrupoCategoria.Children.Add(rBtnCategTerrea);

                        break;
                    }

                    // Both TERRENO pairs show only the PADRÃO option, each under its own caption.
                    if (TipoImovel.ToUpper() == "TERRENO" && SubTipoImovel.ToUpper() == "TERRENO PADRÃO")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategTerrenoPadrao = new Label();
                        labelCategTerrenoPadrao.Text = "CATEGORIA";
                        labelCategTerrenoPadrao.TextColor = Color.Blue;
                        labelCategTerrenoPadrao.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategTerrenoPadrao);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);
                        break;
                    }

                    // LOTEAMENTO/CONDOMÍNIO is compared with its accent and slash exactly as the
                    // SUBTIPO branch writes the Value, so a spelling change there must be repeated
                    // here.
                    if (TipoImovel.ToUpper() == "TERRENO" && SubTipoImovel.ToUpper() == "LOTEAMENTO/CONDOMÍNIO")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategTerrenoCondominio = new Label();
                        labelCategTerrenoCondominio.Text = "CATEGORIA";
                        labelCategTerrenoCondominio.TextColor = Color.Blue;
                        labelCategTerrenoCondominio.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategTerrenoCondominio);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // The four RURAL pairs differ only in the sub-type string tested. CHÁCARA
                    // carries an accent that has to match the SUBTIPO Value character for
                    // character.
                    if (TipoImovel.ToUpper() == "RURAL" && SubTipoImovel.ToUpper() == "CHÁCARA")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategChacara = new Label();
                        labelCategChacara.Text = "CATEGORIA";
                        labelCategChacara.TextColor = Color.Blue;
                        labelCategChacara.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategChacara);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // SÍTIO, like the other RURAL sub-types, yields just PADRÃO; its accented Í
                    // must match the SUBTIPO Value exactly.
                    if (TipoImovel.ToUpper() == "RURAL" && SubTipoImovel.ToUpper() == "SÍTIO")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategSitio = new Label();
                        labelCategSitio.Text = "CATEGORIA";
                        labelCategSitio.TextColor = Color.Blue;
                        labelCategSitio.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategSitio);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // FAZENDA gives the same single PADRÃO category as the other RURAL pairs.
                    if (TipoImovel.ToUpper() == "RURAL" && SubTipoImovel.ToUpper() == "FAZENDA")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategFazenda = new Label();
                        labelCategFazenda.Text = "CATEGORIA";
                        labelCategFazenda.TextColor = Color.Blue;
                        labelCategFazenda.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategFazenda);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // HARAS is the last RURAL pair. A RURAL type with no sub-type selected fails
                    // all four RURAL tests and every later one, ending at the final break.
                    if (TipoImovel.ToUpper() == "RURAL" && SubTipoImovel.ToUpper() == "HARAS")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategHaras = new Label();
                        labelCategHaras.Text = "CATEGORIA";
                        labelCategHaras.TextColor = Color.Blue;
                        labelCategHaras.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategHaras);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // FLAT is the only sub-type SUBTIPO offers for FLAT/APARTHOTEL, so this single
                    // pair covers that whole type. It gives five categories: PADRÃO, three
                    // decoration variants and DENTRO DO POOL.
                    if (TipoImovel.ToUpper() == "FLAT/APARTHOTEL" && SubTipoImovel.ToUpper() == "FLAT")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategFaltPadrao = new Label();
                        labelCategFaltPadrao.Text = "CATEGORIA";
                        labelCategFaltPadrao.TextColor = Color.Blue;
                        labelCategFaltPadrao.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategSemDecoracao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategSemDecoracao.Text = "SEM DECORAÇÃO";
                        rBtnCategSemDecoracao.Value = "SEM DECORAÇÃO";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCateDecNaoPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCateDecNaoPadrao.Text = "DECORAÇÃO NÃO PADRONIZADA";
                        rBtnCateDecNaoPadrao.Value = "DECORAÇÃO NÃO PADRONIZADA";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCateDecPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCateDecPadrao.Text = "DECORAÇÃO PADRÃO";
                        rBtnCateDecPadrao.Value = "DECORAÇÃO PADRÃO";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPool = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPool.Text = "DENTRO DO POOL";
                        rBtnCategPool.Value = "DENTRO DO POOL";

                        // The caption is added first, then the options in creation order, from
                        // PADRÃO to DENTRO DO POOL.
                        optGrupoCategoria.Children.Add(labelCategFaltPadrao);

                        optGrupoCategoria.Children.Add(rBtnCategPadrao);
                        optGrupoCategoria.Children.Add(rBtnCategSemDecoracao);
                        optGrupoCategoria.Children.Add(rBtnCateDecNaoPadrao);
                        optGrupoCategoria.Children.Add(rBtnCateDecPadrao);
                        optGrupoCategoria.Children.Add(rBtnCategPool);

                        break;
                    }

                    // The twelve COMERCIAL/INDUSTRIAL pairs follow the same order as the SUBTIPO
                    // list. Every one except CASA COMERCIAL gives PADRÃO alone.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "BOX/GARAGEM")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategBox = new Label();
                        labelCategBox.Text = "CATEGORIA";
                        labelCategBox.TextColor = Color.Blue;
                        labelCategBox.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategBox);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // PRÉDIO INTEIRO contains an accented É, which must match the SUBTIPO Value
                    // exactly for this pair to be chosen.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "PRÉDIO INTEIRO")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategPredio = new Label();
                        labelCategPredio.Text = "CATEGORIA";
                        labelCategPredio.TextColor = Color.Blue;
                        labelCategPredio.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategPredio);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // The comparison is whole-string equality, so the selection must be CONJUNTO
                    // COMERCIAL/SALA in full; CONJUNTO COMERCIAL alone would not match.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "CONJUNTO COMERCIAL/SALA")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategConjuntoCom = new Label();
                        labelCategConjuntoCom.Text = "CATEGORIA";
                        labelCategConjuntoCom.TextColor = Color.Blue;
                        labelCategConjuntoCom.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategConjuntoCom);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // CASA COMERCIAL is the one commercial sub-type with more than one category:
                    // SOBRADO/DUPLEX, TÉRREA and PADRÃO. Unlike the three CASA pairs it has no
                    // SOBRADO/TRIPLEX option and adds PADRÃO.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "CASA COMERCIAL")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategCasaCom = new Label();
                        labelCategCasaCom.Text = "CATEGORIA";
                        labelCategCasaCom.TextColor = Color.Blue;
                        labelCategCasaCom.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategSobradoDup = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategSobradoDup.Text = "SOBRADO/DUPLEX";
                        rBtnCategSobradoDup.Value = "SOBRADO/DUPLEX";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategTerrea = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategTerrea.Text = "TÉRREA";
                        rBtnCategTerrea.Value = "TÉRREA";
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategCasaCom);
                        optGrupoCategoria.Children.Add(rBtnCategSobradoDup);
                        optGrupoCategoria.Children.Add(rBtnCategTerrea);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // This is the longest sub-type string in the method. It matches only as the
                    // whole string, slash included.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "LOJA DE SHOPPING/CENTRO COMERCIAL")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategLojaCom = new Label();
                        labelCategLojaCom.Text = "CATEGORIA";
                        labelCategLojaCom.TextColor = Color.Blue;
                        labelCategLojaCom.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategLojaCom);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // LOJA/SALÃO yields the single PADRÃO category; the Ã must match the SUBTIPO
                    // Value.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "LOJA/SALÃO")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategLojaSalao = new Label();
                        labelCategLojaSalao.Text = "CATEGORIA";
                        labelCategLojaSalao.TextColor = Color.Blue;
                        labelCategLojaSalao.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategLojaSalao);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // GALPÃO/DEPÓSITO/ARMAZÉM has three accented letters and two slashes, and each
                    // must match the SUBTIPO Value exactly.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "GALPÃO/DEPÓSITO/ARMAZÉM")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategGalpao = new Label();
                        labelCategGalpao.Text = "CATEGORIA";
                        labelCategGalpao.TextColor = Color.Blue;
                        labelCategGalpao.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategGalpao);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // The test requires the COMERCIAL/INDUSTRIAL type as well. A STUDIO sub-type
                    // paired with any other type would match nothing.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "STUDIO")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategStudio = new Label();
                        labelCategStudio.Text = "CATEGORIA";
                        labelCategStudio.TextColor = Color.Blue;
                        labelCategStudio.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategStudio);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // HOTEL and MOTEL are separate pairs that build the same single PADRÃO
                    // category.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "HOTEL")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategHotel = new Label();
                        labelCategHotel.Text = "CATEGORIA";
                        labelCategHotel.TextColor = Color.Blue;
                        labelCategHotel.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategHotel);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // MOTEL: single PADRÃO category, built the same way as the HOTEL pair above.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "MOTEL")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategMotel = new Label();
                        labelCategMotel.Text = "CATEGORIA";
                        labelCategMotel.TextColor = Color.Blue;
                        labelCategMotel.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategMotel);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // POUSADA/CHALÉ: single PADRÃO category; the accented É and the slash are part
                    // of the compared string.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "POUSADA/CHALÉ")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategPousada = new Label();
                        labelCategPousada.Text = "CATEGORIA";
                        labelCategPousada.TextColor = Color.Blue;
                        labelCategPousada.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategPousada);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }

                    // This is the last pair. Its label reuses the variable name labelCategGalpao
                    // from the GALPÃO block, which C# allows because each if block is its own
                    // scope.
                    if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "INDÚSTRIA")
                    {
                        optGrupoCategoria.Children.Clear();

                        Label labelCategGalpao = new Label();
                        labelCategGalpao.Text = "CATEGORIA";
                        labelCategGalpao.TextColor = Color.Blue;
                        labelCategGalpao.FontSize = 12;
                        Plugin.InputKit.Shared.Controls.RadioButton rBtnCategPadrao = new Plugin.InputKit.Shared.Controls.RadioButton();
                        rBtnCategPadrao.Text = "PADRÃO";
                        rBtnCategPadrao.Value = "PADRÃO";

                        optGrupoCategoria.Children.Add(labelCategGalpao);
                        optGrupoCategoria.Children.Add(rBtnCategPadrao);

                        break;
                    }
                    // Reached only when no pair matched. The method then ends with the category
                    // group unchanged, since no Clear ran.
                    break;
            }
        }
    }
}
