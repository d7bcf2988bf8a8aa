/*
 * A plain settable record with lowercase snake_case property names and no logic or validation.
 */
namespace ImoCorretor.Classes
{
    public class InformacaoChaves
    {
        public int id { get; set; }
        public string tipo { get; set; }
        /// <summary>
        /// registro_data is held as text; nothing parses or checks its format.
        /// </summary>
        public string registro_data { get; set; }
        public string obs { get; set; }
        public string setor { get; set; }
        public int id_usuario { get; set; }
        public string usuario { get; set; }
        public string numero_chave { get; set; }
        public string codigo_imovel { get; set; }
    }
}
