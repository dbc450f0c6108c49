/*
 * Declares the serialized level document from the server and binds each field to its snake_case
 * server key through AddMapping lambdas.
 */
namespace SpillzDropServerObject
{
    [System.Serializable]
    public class SpillzDropLevel: Kanga.ServerObjectDocument
    {
        public string name;
        public string levelType;
        public string clientID;
        public string categoryID;
        public int target;
        public int levelNumber;

        protected override void AddMappings()
        {
            // Calls the base first so the mappings the document base defines are kept alongside
            // these.
            base.AddMappings();
            this.AddMapping("name", () => name);
            this.AddMapping("level_type", () => levelType);
            this.AddMapping("client_id", () => clientID);
            this.AddMapping("category_id", () => categoryID);
            this.AddMapping("target", () => target);
            this.AddMapping("level_number", () => levelNumber);
        }
    }
}
