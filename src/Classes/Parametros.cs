/*
 * A plain Id plus identificacao and valor strings; nothing here looks values up.
 */
namespace ImoCorretor.Classes
{
    public class Parametros
    {
        public int Id { get; set; }
        public string identificacao { get; set; }
        public string valor { get; set; }
    }
}
