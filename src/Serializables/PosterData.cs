/*
 * Poster fields as stored in the database under posters/<id>, matched to the JSON keys by name.
 */
namespace Serializables
{
    [System.Serializable]
    public class PosterData
    {
        public bool hidden;
        public string iURL;
        public string pdfURL;
        public string extURL;
    }
}
