/*
 * Shapes of the API's attendance list for one status and month: a total, then attendances each
 * holding a client, whose name and first phone the attendance cell binds by path.
 */
using System.Collections.Generic;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class ListaAtendimentosPorSatus : PaginaAtendimentos
    {
        /// <summary>The attendances of one status and month, as the API answers them.</summary>
        public class ListaAtendimentos
        {
            public int Total { get; set; }
            public List<Atendimento> Atendimentos { get; set; }
        }

        /// <summary>
        /// Inside this page, this nested type hides ImoCorretor.Classes.Atendimento.
        /// </summary>
        public class Atendimento
        {
            public Cliente Cliente { get; set; }
        }

        public class Cliente
        {
            public string NomeCompleto { get; set; }
            public string Telefone1 { get; set; }
        }
    }
}
