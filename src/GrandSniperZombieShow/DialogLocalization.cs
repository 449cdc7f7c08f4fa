namespace GrandSniperZombieShow
{
    /// <summary>
    /// The texts of one dialog, read from Localization under "key.Header", "key.Message" and
    /// "key.Button".
    /// </summary>
    public class DialogLocalization
    {
        public string Key { get; private set; }

        public DialogLocalization(string key)
        {
            Key = key;
        }

        public string Header
        {
            get { return Localization.Instanse[Key + ".Header"]; }
        }

        public string Message
        {
            get { return Localization.Instanse[Key + ".Message"]; }
        }

        public string Button
        {
            get { return Localization.Instanse[Key + ".Button"]; }
        }
    }
}
