/*
 * Plain properties for one entry of the broker filter: its id, login, sector, team and Funcao,
 * plus the image shown for selection.
 */
namespace ImoCorretor.Classes
{
    /// <summary>A broker (or manager) of the broker filter.</summary>
    public class Corretores
    {
        public string ImageSelecao { get; set; }
        public string Equipe { get; set; }
        public int Id { get; set; }
        public string LoginESetor { get; set; }
        public string Login { get; set; }
        public string Setor { get; set; }
        public string Funcao { get; set; }
    }
}
