/*
 * Plain data holder with two settable integers, registros_afetados and UltimoId, both defaulting
 * to zero.
 */
namespace ImoCorretor.Classes
{
    public class RetornoInsertUpdateDelete
    {
        public int registros_afetados { get; set; }
        public int UltimoId { get; set; }
    }
}
