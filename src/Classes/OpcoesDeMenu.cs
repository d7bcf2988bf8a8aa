/*
 * A plain record of an Id and two strings, with no logic.
 */
namespace ImoCorretor.Classes
{
    public class OpcoesDeMenu
    {
        public int Id { get; set; }
        public string Titulo { get; set; }
        public string MostrarOnde { get; set; }
    }
}
