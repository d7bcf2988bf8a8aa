// Stand-in for the phone's screen: prints the page that shows (title, the Shell's flyout, the
// toolbar, each visible element in order with its name, list items through their templates with
// their index, the open dialog) and finds elements by name to type into, tap, toggle and pick,
// as a person's fingers would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Plugin.InputKit.Shared.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ImoCorretor.Host
{
    public class Tela
    {
        public class InfoAparelho : DeviceInfo
        {
            /// <summary>
            /// The screen is fixed at 1080 by 1920 pixels with scaling factor 3, which is 360 by
            /// 640 units. A real DeviceInfo reports the phone's own display and changes it on
            /// rotation.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        readonly Plataforma plataforma;
        Page ultimaPagina;
        Dictionary<object, string> nomes = new Dictionary<object, string>();

        public Tela(Plataforma plataforma) { this.plataforma = plataforma; }

        static readonly MethodInfo enviarAparecendo = typeof(Page).GetMethod("SendAppearing", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        static readonly MethodInfo enviarSumindo = typeof(Page).GetMethod("SendDisappearing", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>The page a person sees now (top modal, else the current page of the main page).</summary>
        public Page PaginaAtual()
        {
            var principal = Application.Current?.MainPage;
            if (principal == null)
                return null;
            Plataforma.Mostrar(principal);
            var modais = principal.Navigation.ModalStack;
            Page pagina = Interna(modais.Count > 0 ? modais[modais.Count - 1] : principal);
            // Disappearing and Appearing are sent here only when a draw or a search finds a
            // different page, not at the moment of navigation as on a phone. Their handlers
            // therefore run late, on the next look at the screen.
            if (pagina != ultimaPagina)
            {
                if (ultimaPagina != null)
                    enviarSumindo.Invoke(ultimaPagina, null);
                Plataforma.Mostrar(pagina);
                enviarAparecendo.Invoke(pagina, null);
                ultimaPagina = pagina;
            }
            return pagina;
        }

        static Page Interna(Page pagina)
        {
            switch (pagina)
            {
                case Shell shell:
                    var secao = shell.CurrentItem?.CurrentItem;
                    if (secao == null)
                        return shell;
                    if (secao.Stack.Count > 1)
                        return Interna(secao.Stack[secao.Stack.Count - 1]);
                    var conteudo = ((IShellContentController)secao.CurrentItem).GetOrCreateContent();
                    Plataforma.Mostrar(conteudo);
                    return Interna(conteudo);
                case NavigationPage navegacao:
                    return Interna(navegacao.CurrentPage);
                case TabbedPage abas:
                    return Interna(abas.CurrentPage);
                case FlyoutPage flyout:
                    return Interna(flyout.Detail);
                default:
                    if (pagina != null)
                        Plataforma.Mostrar(pagina);
                    return pagina;
            }
        }

        /// <summary>The screen as text. Runs on the UI thread.</summary>
        public string Desenhar()
        {
            return plataforma.Executar(() =>
            {
                var sb = new StringBuilder();
                var pagina = PaginaAtual();
                if (pagina == null)
                    return "(sem página)\n";
                NovaLeitura(pagina);
                sb.AppendLine("=== " + (pagina.Title ?? pagina.GetType().Name) + " ===");
                if (Application.Current.MainPage is Shell shell)
                {
                    sb.AppendLine("menu: " + string.Join(" | ", shell.Items.Select(i => i.Title + (i.IsEnabled ? "" : " (inativo)") + " [" + i.Route + "]" + (i == shell.CurrentItem ? " *" : ""))));
                    var cabecalho = shell.FlyoutHeader as View ?? shell.FlyoutHeaderTemplate?.CreateContent() as View;
                    if (cabecalho != null)
                    {
                        cabecalho.BindingContext = shell.BindingContext;
                        sb.AppendLine("cabeçalho do menu:");
                        Elemento(cabecalho, sb, "  ");
                    }
                }
                if (pagina.ToolbarItems.Count > 0)
                    sb.AppendLine("barra: " + string.Join("  ", pagina.ToolbarItems.Select(t => "(" + Nome(t, t.Text ?? Fonte(t.IconImageSource)) + ") " + t.Text)));
                if (pagina is ContentPage conteudo && conteudo.Content != null)
                    Elemento(conteudo.Content, sb, "");
                if (pagina.IsBusy)
                    sb.AppendLine("(ocupado...)");
                if (plataforma.Dialogos.TryPeek(out var dialogo))
                    sb.AppendLine("*** " + dialogo.Tipo + ": " + dialogo.Titulo + (dialogo.Mensagem != null ? " | " + dialogo.Mensagem : "") + "  " + string.Join(" ", dialogo.Botoes.Select(b => "[" + b + "]")));
                return sb.ToString();
            });
        }

        static Dictionary<object, string> NomesDosCampos(params object[] donos)
        {
            var resultado = new Dictionary<object, string>();
            foreach (var dono in donos)
                for (var tipo = dono?.GetType(); tipo != null && tipo.Assembly != typeof(Page).Assembly; tipo = tipo.BaseType)
                    foreach (var campo in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (typeof(Element).IsAssignableFrom(campo.FieldType) && campo.GetValue(dono) is Element e && !resultado.ContainsKey(e))
                            resultado[e] = campo.Name;
            return resultado;
        }

        int semNome;

        /// <summary>The field name, else the StyleId; an input with neither is called entradaN,
        /// N counting such inputs in screen order.</summary>
        string Nome(Element e, string alternativa = null)
        {
            if (!nomes.TryGetValue(e, out var nome) && e.StyleId == null && alternativa == null && e is InputView)
                nomes[e] = nome = "entrada" + ++semNome;
            return nome ?? e.StyleId ?? alternativa ?? "";
        }

        void NovaLeitura(Page pagina)
        {
            nomes = NomesDosCampos(pagina, Application.Current.MainPage);
            semNome = 0;
        }

        void Linha(StringBuilder sb, string recuo, Element e, string texto)
        {
            string nome = Nome(e);
            sb.AppendLine(recuo + (nome != "" ? nome + ": " : "") + texto);
        }

        void Elemento(Element e, StringBuilder sb, string recuo)
        {
            if (e == null || e is VisualElement v && !v.IsVisible)
                return;
            switch (e)
            {
                case Label l:
                    Linha(sb, recuo, l, l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text);
                    return;
                case Entry entrada:
                    Linha(sb, recuo, e, "[" + entrada.Text + "]" + (string.IsNullOrEmpty(entrada.Text) && entrada.Placeholder != null ? " (" + entrada.Placeholder + ")" : ""));
                    return;
                case InputView entrada:
                    Linha(sb, recuo, e, "[" + entrada.Text + "]");
                    return;
                case Button botao:
                    Linha(sb, recuo, e, "(" + botao.Text + ")" + (botao.IsEnabled ? "" : " desabilitado"));
                    return;
                case Switch chave:
                    Linha(sb, recuo, e, chave.IsToggled ? "[ligado]" : "[desligado]");
                    return;
                case CheckBox caixa:
                    Linha(sb, recuo, e, caixa.IsChecked ? "[x]" : "[ ]");
                    return;
                case Picker seletor:
                    var opcoes = seletor.Items.Select((o, i) => i + ":" + o);
                    Linha(sb, recuo, e, (seletor.Title != null ? seletor.Title + " " : "") + "<" + (seletor.SelectedIndex >= 0 ? seletor.Items[seletor.SelectedIndex] : "") + "> {" + string.Join(" | ", opcoes) + "}");
                    return;
                case DatePicker data:
                    Linha(sb, recuo, e, data.Date.ToString("yyyy-MM-dd"));
                    return;
                case RadioButtonGroupView grupo:
                    var radios = grupo.Children.OfType<Plugin.InputKit.Shared.Controls.RadioButton>().Select((r, i) => i + ":" + (r.IsChecked ? "(o) " : "( ) ") + r.Text);
                    Linha(sb, recuo, e, "{" + string.Join(" | ", radios) + "}");
                    return;
                case Plugin.InputKit.Shared.Controls.RadioButton radio:
                    Linha(sb, recuo, e, (radio.IsChecked ? "(o) " : "( ) ") + radio.Text);
                    return;
                case Image imagem:
                    if (imagem.Source != null)
                        Linha(sb, recuo, e, "[imagem " + Fonte(imagem.Source) + "]");
                    return;
                case ActivityIndicator _:
                case BoxView _:
                    return;
            }
            if (Itens(e) is IList<(object item, Func<Element> desenho, bool cabecalho)> itens)
            {
                Linha(sb, recuo, e, "lista");
                foreach (var cabecalho in Filhos(e))
                    Elemento(cabecalho, sb, recuo + "  ");
                int indice = 0;
                foreach (var (item, desenho, cabecalho) in itens)
                {
                    var celula = desenho();
                    if (cabecalho)
                        sb.AppendLine(recuo + "  == " + Resumo(celula).Trim());
                    else
                        sb.AppendLine(recuo + "  [" + indice++ + "] " + Resumo(celula).Trim().Replace("\n", " | "));
                }
                return;
            }
            if (e.GestureRecognizers().OfType<TapGestureRecognizer>().Any() && Nome(e) != "")
                sb.AppendLine(recuo + "(" + Nome(e) + ") toque");
            foreach (var filho in Filhos(e))
                Elemento(filho, sb, recuo);
        }

        string Resumo(Element celula)
        {
            var sb = new StringBuilder();
            if (celula is TextCell texto)
                sb.AppendLine(texto.Text + (texto.Detail != null ? " - " + texto.Detail : ""));
            else
                Elemento(celula is ViewCell vc ? vc.View : celula, sb, "");
            return string.Join("\n", sb.ToString().Split('\n').Select(l => l.TrimEnd()).Where(l => l != ""));
        }

        static string Fonte(ImageSource fonte)
        {
            switch (fonte)
            {
                case null: return null;
                case FileImageSource arquivo: return arquivo.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                default: return fonte.GetType().Name;
            }
        }

        static IEnumerable<Element> Filhos(Element e)
        {
            switch (e)
            {
                case ScrollView rolagem: return new Element[] { rolagem.Content };
                case ContentView conteudo: return new Element[] { conteudo.Content };
                case ILayoutController layout: return layout.Children;
                case ViewCell celula: return new Element[] { celula.View };
                case StructuredItemsView itens: return new[] { itens.Header, itens.Footer }.OfType<Element>();
                case ListView lista: return new[] { lista.Header, lista.Footer }.OfType<Element>();
                default: return new Element[0];
            }
        }

        /// <summary>The items of a list (ListView, CollectionView or a view with ItemsSource and
        /// ItemTemplate), each drawn through its template with the item as BindingContext.</summary>
        static IList<(object, Func<Element>, bool)> Itens(Element lista)
        {
            var fonteItens = lista.GetType().GetProperty("ItemsSource")?.GetValue(lista) as IEnumerable;
            var modelo = lista.GetType().GetProperty("ItemTemplate")?.GetValue(lista) as DataTemplate;
            if (lista.GetType().GetProperty("ItemsSource") == null)
                return null;
            var resultado = new List<(object, Func<Element>, bool)>();
            if (fonteItens == null)
                return resultado;
            bool agrupado = lista is ListView lv && lv.IsGroupingEnabled || lista is GroupableItemsView g && g.IsGrouped;
            foreach (var item in fonteItens)
            {
                if (agrupado)
                {
                    var modeloCabecalho = (lista as ListView)?.GroupHeaderTemplate ?? (lista as GroupableItemsView)?.GroupHeaderTemplate;
                    var cabecalho = item;
                    var chave = item.GetType().GetProperty("Key")?.GetValue(item)?.ToString() ?? item.ToString();
                    resultado.Add((item, () => Celula(lista, modeloCabecalho, cabecalho, chave), true));
                    foreach (var subitem in (IEnumerable)item)
                    {
                        var s = subitem;
                        resultado.Add((s, () => Celula(lista, modelo, s, s?.ToString()), false));
                    }
                }
                else
                {
                    var i = item;
                    resultado.Add((i, () => Celula(lista, modelo, i, i?.ToString()), false));
                }
            }
            return resultado;
        }

        // A list keeps the cell it made for an item, as a phone's list does while the item shows:
        // the template runs once per item, not at every look at the screen.
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Element, Dictionary<(object, DataTemplate), Element>> celulas =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Element, Dictionary<(object, DataTemplate), Element>>();

        static Element Celula(Element lista, DataTemplate modelo, object item, string texto)
        {
            var daLista = celulas.GetOrCreateValue(lista);
            if (item != null && daLista.TryGetValue((item, modelo), out var feita))
                return feita;
            var nova = NovaCelula(lista, modelo, item, texto);
            if (item != null)
                daLista[(item, modelo)] = nova;
            return nova;
        }

        static Element NovaCelula(Element lista, DataTemplate modelo, object item, string texto)
        {
            if (modelo is DataTemplateSelector seletor)
                modelo = seletor.SelectTemplate(item, lista);
            var conteudo = modelo?.CreateContent() as Element ?? new TextCell { Text = texto };
            conteudo.BindingContext = item;
            conteudo.Parent = lista;
            return conteudo;
        }

        // ---- finding and acting, as a person's fingers would ----

        /// <summary>Finds the visible element named nome (field name or StyleId; for buttons and
        /// toolbar items also their text); with item, inside list item number item.</summary>
        public object Achar(string nome, int? item = null)
        {
            var pagina = PaginaAtual();
            NovaLeitura(pagina);
            var achado = pagina.ToolbarItems.FirstOrDefault(t => Nome(t, t.Text ?? Fonte(t.IconImageSource)) == nome || t.Text == nome);
            if (achado != null)
                return achado;
            var raiz = (pagina as ContentPage)?.Content;
            if (raiz == null)
                return null;
            return item.HasValue ? NoItem(raiz, nome, item.Value) : Procurar(raiz, nome);
        }

        object Procurar(Element e, string nome)
        {
            if (e == null || e is VisualElement v && !v.IsVisible)
                return null;
            if (Nome(e) == nome || e is Button b && b.Text == nome)
                return e;
            foreach (var filho in Filhos(e))
                if (Procurar(filho, nome) is object achado)
                    return achado;
            return null;
        }

        object NoItem(Element e, string nome, int indice)
        {
            if (e == null || e is VisualElement v && !v.IsVisible)
                return null;
            if (Itens(e) is IList<(object item, Func<Element> desenho, bool cabecalho)> itens)
            {
                var linhas = itens.Where(i => !i.cabecalho).ToList();
                if (indice < linhas.Count)
                {
                    if (Nome(e) == nome)
                        return new ItemDaLista { Lista = e, Item = linhas[indice].item, Indice = indice, Desenho = linhas[indice].desenho() };
                    if (Procurar(linhas[indice].desenho(), nome) is object achado)
                        return achado;
                }
                return Filhos(e).Select(f => NoItem(f, nome, indice)).FirstOrDefault(a => a != null);
            }
            foreach (var filho in Filhos(e))
                if (NoItem(filho, nome, indice) is object achado)
                    return achado;
            return null;
        }

        public class ItemDaLista
        {
            public Element Lista;
            public object Item;
            public int Indice;
            public Element Desenho;
        }

        static View Tocavel(Element e) =>
            e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? v : Filhos(e).Select(Tocavel).FirstOrDefault(t => t != null);

        static readonly MethodInfo enviarToque = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// The whole text is set at once, between gaining and losing focus. TextChanged therefore
        /// fires once with the full text, and Completed is not raised. A keyboard changes the text
        /// once per key.
        /// </summary>
        public void Digitar(string nome, string texto) => Agir(nome, null, e =>
        {
            var entrada = (InputView)e;
            Focar(entrada, true);
            entrada.Text = texto;
            Focar(entrada, false);
        });

        public void Tocar(string nome, int? item = null) => Agir(nome, item, e =>
        {
            switch (e)
            {
                // Only Clicked is raised here. A tap on a phone also raises Pressed and Released.
                case Button botao: ((IButtonController)botao).SendClicked(); break;
                case ToolbarItem barra: ((IMenuItemController)barra).Activate(); break;
                case Plugin.InputKit.Shared.Controls.RadioButton radio: radio.Click(); break;
                case ItemDaLista linha:
                    Tocar(Tocavel(linha.Desenho));
                    break;
                case View vista:
                    Tocar(vista);
                    break;
            }
        });

        static void Tocar(View vista)
        {
            // Every TapGestureRecognizer on the view fires, whatever its NumberOfTapsRequired. On
            // a phone, a single tap fires only those that need one tap.
            foreach (var toque in vista.GestureRecognizers.OfType<TapGestureRecognizer>())
                enviarToque.Invoke(toque, new object[] { vista });
        }

        public void Alternar(string nome, int? item = null) => Agir(nome, item, e =>
        {
            if (e is Switch chave) chave.IsToggled = !chave.IsToggled;
            else ((CheckBox)e).IsChecked = !((CheckBox)e).IsChecked;
        });

        public void Escolher(string nome, int indice) => Agir(nome, null, e =>
        {
            if (e is Picker seletor) seletor.SelectedIndex = indice;
            else ((RadioButtonGroupView)e).Children.OfType<Plugin.InputKit.Shared.Controls.RadioButton>().ElementAt(indice).Click();
        });

        public void Selecionar(string nome, int indice) => Agir(nome, indice, e =>
        {
            var linha = (ItemDaLista)e;
            switch (linha.Lista)
            {
                // The row is reported with no cell, so the cell's own Tapped event does not fire.
                // On a phone, the tapped cell is passed along.
                case ListView lista: lista.NotifyRowTapped(linha.Indice, null); break;
                // SelectedItem is set even when SelectionMode is None, where a tap on a phone
                // selects nothing.
                case SelectableItemsView colecao: colecao.SelectedItem = linha.Item; break;
            }
        });

        public void Data(string nome, DateTime data) => Agir(nome, null, e => ((DatePicker)e).Date = data);

        public void Ir(string rota) => plataforma.Executar(() =>
        {
            var shell = (Shell)Application.Current.MainPage;
            shell.CurrentItem = shell.Items.First(i => i.Route == rota);
        });

        public void Voltar() => plataforma.Executar(() =>
        {
            var pagina = PaginaAtual();
            // Back is offered to the shown page only, not first to the app's main page as the
            // Android back button does, so a NavigationPage or Shell around the page never handles
            // it itself. The pops below stand in for that handling. With nothing left to pop,
            // nothing happens, where Android would close the activity.
            if (pagina.SendBackButtonPressed())
                return;
            var principal = Application.Current.MainPage;
            if (principal.Navigation.ModalStack.Count > 0)
                principal.Navigation.PopModalAsync();
            else if (pagina.Navigation.NavigationStack.Count > 1)
                pagina.Navigation.PopAsync();
        });

        public bool Responder(string resposta)
        {
            if (!plataforma.Dialogos.TryDequeue(out var dialogo))
                return false;
            plataforma.Executar(() => dialogo.Responder(resposta));
            return true;
        }

        void Agir(string nome, int? item, Action<object> acao) => plataforma.Executar(() =>
        {
            var e = Achar(nome, item) ?? throw new ArgumentException("não há \"" + nome + "\"" + (item.HasValue ? " no item " + item : "") + " na tela");
            for (var acima = e as Element; acima != null; acima = acima.Parent)
                if (acima is VisualElement v && !v.IsEnabled || acima is MenuItem m && !m.IsEnabled)
                    throw new InvalidOperationException("\"" + nome + "\" está desabilitado");
            acao(e);
        });

        static readonly BindablePropertyKey chaveFoco = (BindablePropertyKey)typeof(VisualElement).GetField("IsFocusedPropertyKey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        static readonly MethodInfo definirPorChave = typeof(BindableObject).GetMethod("SetValue", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(BindablePropertyKey), typeof(object) }, null);

        static void Focar(VisualElement e, bool foco) => definirPorChave.Invoke(e, new object[] { chaveFoco, foco });
    }

    static class Extensoes
    {
        public static IEnumerable<IGestureRecognizer> GestureRecognizers(this Element e) => (e as View)?.GestureRecognizers ?? Enumerable.Empty<IGestureRecognizer>();
    }
}
