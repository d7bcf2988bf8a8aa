/*
 * Builds the radio-button groups that narrow a property filter by type, sub-type and category,
 * where each level offers only choices that fit the level above. It also handles cancelling the
 * filter page and choosing the first agent. CarregaTipoSubtipoCategoria rebuilds one group per
 * call from scratch and reads the current selections of the groups above it. A sub-type or
 * category group therefore reflects the type and sub-type only as they stood when it was last
 * rebuilt. Selections end up in SourceFiltroImovel, the filter object shared across the page, and
 * cancelling sends a message and closes the modal page.
 */
using ImoCorretor.Classes;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RadioButton = Plugin.InputKit.Shared.Controls.RadioButton;

namespace ImoCorretor.Views.Imoveis
{   
    public partial class ImoveisFiltros : ContentPage
    {
        private void CarregaTipoSubtipoCategoria(string Tipo)
        {

            switch (Tipo)
            {
                case "TIPO":
                    // Clearing removes the earlier buttons and their checked state, so rebuilding
                    // the type group also discards the user's previous type choice.
                    optGrupoTipoImovel.Children.Clear();

                    Label lblTipo = new Label
                    {
                        Text = "TIPO",
                        TextColor = Color.Blue,
                        FontSize = 12
                    };

                    RadioButton RbTipoTodos = new RadioButton()
                    {
                        Text = "<TODOS>",
                        Value = "",
                        IsChecked = true
                    };

                    // Each type button's Value is the mixed-case word that the SUBTIPO branch
                    // switches on below. Renaming a Value here means changing the matching case
                    // there too, because that switch compares exactly.
                    RadioButton RbApartamento = new RadioButton()
                    {
                        Text = "Apartamento",
                        Value = "Apartamento"
                    };

                    RadioButton RbCasa = new RadioButton()
                    {
                        Text = "Casa",
                        Value = "Casa"
                    };                   

                    RadioButton RbTerreno = new RadioButton()
                    {
                        Text = "Terreno",
                        Value = "Terreno"
                    };

                    RadioButton RbRural = new RadioButton()
                    {
                        Text = "Rural",
                        Value = "Rural"
                    };

                    RadioButton RbFlat = new RadioButton()
                    {
                        Text = "Flat/Aparthotel",
                        Value = "Flat/Aparthotel"
                    };

                    RadioButton RbComercial = new RadioButton()
                    {
                        Text = "Comercial/Industrial",
                        Value = "Comercial/Industrial"
                    };

                    // Only the display Text is upper-cased, so "Apartamento" shows as
                    // "APARTAMENTO". Value keeps its original case, and the later comparisons use
                    // the Value.
                    RbTipoTodos.Text = RbTipoTodos.Text.ToUpper();
                    RbApartamento.Text = RbApartamento.Text.ToUpper();
                    RbCasa.Text = RbCasa.Text.ToUpper();                    
                    RbTerreno.Text = RbTerreno.Text.ToUpper();
                    RbRural.Text = RbRural.Text.ToUpper();
                    RbFlat.Text = RbFlat.Text.ToUpper();
                    RbComercial.Text = RbComercial.Text.ToUpper();

                    // The caption is added before the buttons so it sits at the top, and the order
                    // of these Add calls is the order shown on screen.
                    optGrupoTipoImovel.Children.Add(lblTipo);
                    optGrupoTipoImovel.Children.Add(RbTipoTodos);
                    optGrupoTipoImovel.Children.Add(RbApartamento);
                    optGrupoTipoImovel.Children.Add(RbCasa);                    
                    optGrupoTipoImovel.Children.Add(RbTerreno);
                    optGrupoTipoImovel.Children.Add(RbRural);
                    optGrupoTipoImovel.Children.Add(RbFlat);
                    optGrupoTipoImovel.Children.Add(RbComercial);


                    SourceFiltroImovel.Tipo = "";
                    break;

                case "SUBTIPO":
                    // Rebuilt from nothing on each call, so the list offered always matches the
                    // type selected at the moment of this call, not an earlier one.
                    optGrupoSubTipoImovel.Children.Clear();

                    optGrupoSubTipoImovel.Children.Add(new Label { Text = "SUB-TIPO", TextColor = Color.Blue, FontSize = 12 });
                    optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "<TODOS>", Value = "", IsChecked = true });

                    switch (optGrupoTipoImovel.SelectedItem as string)
                    {
                        case "<TODOS>":
                            break;
                        case "Apartamento":
                            // Sub-type buttons carry upper-case Text and mixed-case Value inline,
                            // unlike the type buttons, which are upper-cased after they are
                            // created.
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "LOFT", Value = "Loft" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "APARTAMENTO PADRÃO", Value = "Apartamento Padrão" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "KITCHENETTE/CONJUGADOS", Value = "Kitchenette/Conjugados" });
                            break;
                        case "Casa":
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "CASA DE CONDOMÍNIO", Value = "Casa de Condomínio" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "CASA DE VILA", Value = "Casa de Vila" });
                            // The Value "Casa padrão" has a lower-case "p", unlike the other
                            // "Padrão" values. The CATEGORIA branch still matches it because it
                            // upper-cases both sides before comparing.
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "CASA PADRÃO", Value = "Casa padrão" });
                            break;
                        case "Terreno":
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "TERRENO PADRÃO", Value = "Terreno Padrão" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "LOTEAMENTO/CONDOMÍNIO", Value = "Loteamento/Condomínio" });
                            break;
                        case "Rural":
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "CHÁCARA", Value = "Chácara" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "SÍTIO", Value = "Sítio" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "FAZENDA", Value = "Fazenda" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "HARAS", Value = "Haras" });
                            break;
                        case "Flat/Aparthotel":
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "FLAT", Value = "Flat" });
                            break;
                        case "Comercial/Industrial":
                            // Comercial/Industrial is the longest list, with twelve sub-types, and
                            // all of them except "Casa Comercial" lead to a lone "PADRÃO" category
                            // below.
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "BOX/GARAGEM", Value = "Box/Garagem" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "PRÉDIO INTEIRO", Value = "Prédio Inteiro" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "CONJUNTO COMERCIAL/SALA", Value = "Conjunto Comercial/Sala" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "CASA COMERCIAL", Value = "Casa Comercial" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "LOJA DE SHOPPING/CENTRO COMERCIAL", Value = "Loja de Shopping/Centro Comercial" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "LOJA/SALÃO", Value = "Loja/Salão" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "GALPÃO/DEPÓSITO/ARMAZÉM", Value = "Galpão/Depósito/Armazém" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "STUDIO", Value = "Studio" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "HOTEL", Value = "Hotel" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "MOTEL", Value = "Motel" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "POUSADA/CHALÉ", Value = "Pousada/Chalé" });
                            optGrupoSubTipoImovel.Children.Add(new RadioButton() { Text = "INDÚSTRIA", Value = "Indústria" });
                            break;
                    }
                    break;

                case "CATEGORIA":
                    // Like the other levels, the category group is emptied first, so categories
                    // left over from a previous type or sub-type never remain on screen.
                    optGrupoCategoria.Children.Clear();

                    optGrupoCategoria.Children.Add(new Label { Text = "CATEGORIA", TextColor = Color.Blue, FontSize = 12 });
                    optGrupoCategoria.Children.Add(new RadioButton() { Text = "<TODOS>", Value = "", IsChecked = true });

                    string TipoImovel = "";
                    string SubTipoImovel = "";

                    if (optGrupoTipoImovel.SelectedItem != null)
                    {
                        // ToString turns the selected item into text, and the conditions below are
                        // written against the Values given to the type and sub-type buttons.
                        TipoImovel = optGrupoTipoImovel.SelectedItem.ToString();
                    }

                    if (optGrupoSubTipoImovel.SelectedItem != null)
                    {
                        SubTipoImovel = optGrupoSubTipoImovel.SelectedItem.ToString();
                    }


                    // Each condition needs both the type and the sub-type to match, and both sides
                    // are upper-cased so case differences in a stored Value do not matter.
                    // Example: type "Casa" with sub-type "Casa padrão" becomes "CASA" and "CASA
                    // PADRÃO", which adds the three house categories. A sub-type that does not
                    // belong to the chosen type, such as a leftover "Loft" under "Casa", matches
                    // nothing. Every pair is distinct, so at most one branch adds buttons.
                    if (TipoImovel.ToUpper() == "APARTAMENTO" && SubTipoImovel.ToUpper() == "LOFT")
                    {
                        // Loft offers DUPLEX, TRIPLEX and PADRÃO. The "APARTAMENTO PADRÃO" branch
                        // below repeats DUPLEX and TRIPLEX with the same Values and adds the three
                        // penthouse variants.
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "DUPLEX", Value = "Duplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "TRIPLEX", Value = "Triplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "APARTAMENTO" && SubTipoImovel.ToUpper() == "APARTAMENTO PADRÃO")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "COBERTURA", Value = "Cobertura" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "DUPLEX", Value = "Duplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "TRIPLEX", Value = "Triplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "COBERTURA DUPLEX", Value = "Cobertura Duplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "COBERTURA TRIPLEX", Value = "Cobertura Triplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "APARTAMENTO" && SubTipoImovel.ToUpper() == "KITCHENETTE/CONJUGADOS")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "CASA" && SubTipoImovel.ToUpper() == "CASA DE CONDOMÍNIO")
                    {
                        // The three house sub-types share the same three categories with identical
                        // Values, so a filter on "Térrea" means the same whichever house sub-type
                        // produced it.
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "SOBRADO/DUPLEX", Value = "Sobrado/Duplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "SOBRADO/TRIPLEX", Value = "Sobrado/Triplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "TÉRREA", Value = "Térrea" });                        
                    }
                    else if (TipoImovel.ToUpper() == "CASA" && SubTipoImovel.ToUpper() == "CASA DE VILA")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "SOBRADO/DUPLEX", Value = "Sobrado/Duplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "SOBRADO/TRIPLEX", Value = "Sobrado/Triplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "TÉRREA", Value = "Térrea" });
                    }
                    else if (TipoImovel.ToUpper() == "CASA" && SubTipoImovel.ToUpper() == "CASA PADRÃO")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "SOBRADO/DUPLEX", Value = "Sobrado/Duplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "SOBRADO/TRIPLEX", Value = "Sobrado/Triplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "TÉRREA", Value = "Térrea" });
                    }
                    else if (TipoImovel.ToUpper() == "TERRENO" && SubTipoImovel.ToUpper() == "TERRENO PADRÃO")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "TERRENO" && SubTipoImovel.ToUpper() == "LOTEAMENTO/CONDOMÍNIO")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "RURAL" && SubTipoImovel.ToUpper() == "CHÁCARA")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "RURAL" && SubTipoImovel.ToUpper() == "SÍTIO")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "RURAL" && SubTipoImovel.ToUpper() == "FAZENDA")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "RURAL" && SubTipoImovel.ToUpper() == "HARAS")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "FLAT/APARTHOTEL" && SubTipoImovel.ToUpper() == "FLAT")
                    {
                        // Flat is the only sub-type whose categories describe furnishing and pool
                        // membership rather than building layout, and its list has five choices.
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "SEM DECORAÇÃO", Value = "Sem Decoração" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "DECORAÇÃO NÃO PADRONIZADA", Value = "Decoração Não Padronizada" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "DECORAÇÃO PADRÃO", Value = "Decoração Padrão" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "DENTRO DO POOL", Value = "Dentro do Pool" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "BOX/GARAGEM")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "PRÉDIO INTEIRO")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "CONJUNTO COMERCIAL/SALA")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "CASA COMERCIAL")
                    {
                        // "CASA COMERCIAL" offers two house layouts plus "PADRÃO", whereas every
                        // other commercial sub-type offers "PADRÃO" alone.
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "SOBRADO/DUPLEX", Value = "Sobrado/Duplex" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "TÉRREA", Value = "Térrea" });
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "LOJA DE SHOPPING/CENTRO COMERCIAL")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "LOJA/SALÃO")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "GALPÃO/DEPÓSITO/ARMAZÉM")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "STUDIO")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "HOTEL")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "MOTEL")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "POUSADA/CHALÉ")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }
                    else if (TipoImovel.ToUpper() == "COMERCIAL/INDUSTRIAL" && SubTipoImovel.ToUpper() == "INDÚSTRIA")
                    {
                        optGrupoCategoria.Children.Add(new RadioButton() { Text = "PADRÃO", Value = "Padrão" });
                    }

                    break;

            }
        }

        /// <summary>
        /// Cancelling sends only a fixed notice, not any filter values chosen on this page, and
        /// then closes the modal page.
        /// </summary>
        private async void OnClickCancelarFiltro(object sender, EventArgs e)
        {
            // With Send<string>, "FiltroCancelado" is the sender argument and "MsgFiltrosImoveis"
            // is the message name. Subscribers registered for string senders under that name
            // receive "FiltroCancelado". The message goes out before the pop, so they are told
            // while this page is still on the modal stack.
            MessagingCenter.Send<string>("FiltroCancelado", "MsgFiltrosImoveis");
            // PopModalAsync removes the top modal page, which this handler takes to be the filter
            // page itself. The await means the handler completes only after navigation has
            // finished.
            await Navigation.PopModalAsync();
        }

        private void SelecaoSetor(object sender, EventArgs e)
        {
        }

        private void comOpcionista1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The picker's items are expected to be User instances. The "as" cast yields null for
            // any other item type, and SelectedItem is null when nothing is chosen: no agent then.
            User Opcionista = ((Picker)sender).SelectedItem as User;

            // When no User is selected, the null-conditional operator short-circuits the whole
            // chain, so opcionista1 becomes null instead of keeping the previous agent's name.
            // Otherwise it holds the agent's Nome as text.
            SourceFiltroImovel.opcionista1 = Opcionista?.Nome.ToString();
        }
    }
}
