/*
 * Pairs a Title string with a Value string; both stay null until set.
 */
namespace ImoCorretor.Classes
{
    public class Message
    {
        public string Title { get; set; }
        public string Value { get; set; }
    }
}
