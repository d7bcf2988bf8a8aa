using System;

namespace ImoCorretor.Classes
{
    public static class TextoExtensoes
    {
        /// <summary>
        /// Whether valor occurs in texto under the given comparison (the overload netstandard2.0
        /// lacks). A missing text (null) contains nothing.
        /// </summary>
        public static bool Contains(this string texto, string valor, StringComparison comparacao)
        {
            return texto != null && texto.IndexOf(valor, comparacao) >= 0;
        }
    }
}
