// Stand-in for the licence component that the Matrix Export command asks before its dialog opens.
// The component can't be had here, so this stand-in refuses every check and says why.
namespace LicenceProtector
{
    public enum lpsSecurityLevelEasyGo241
    {
        levEasyGo
    }

    public enum LPStatusEasyGo241
    {
        statLicenceOK,
        statLicenceRefused
    }

    public interface LicProtectorEasyGo241
    {
        lpsSecurityLevelEasyGo241 SecurityLevel { get; set; }
        bool CheckSysdateChanged { get; set; }
        void SetLanguage(int Language);
        void SetRegisterSettings(string ProductImage, bool Option1, bool Option2, string Vendor, string Product,
                                 bool Option3, bool Option4, string Text1, bool Option5, string Text2, bool Option6,
                                 string Text3, string Text4, int Number, string ProductUrl, string ShopUrl,
                                 string Text5, string Text6);
        LPStatusEasyGo241 PrepareAndCheck(string LicenceFile, string ProjectKey, string ModuleId, string Text,
                                          bool Option1, bool Option2, ref string Reason);
    }

    public class LicProtectorEasyGo241Class : LicProtectorEasyGo241
    {
        public lpsSecurityLevelEasyGo241 SecurityLevel { get; set; }
        public bool CheckSysdateChanged { get; set; }

        public void SetLanguage(int Language)
        {
        }

        public void SetRegisterSettings(string ProductImage, bool Option1, bool Option2, string Vendor, string Product,
                                        bool Option3, bool Option4, string Text1, bool Option5, string Text2, bool Option6,
                                        string Text3, string Text4, int Number, string ProductUrl, string ShopUrl,
                                        string Text5, string Text6)
        {
        }

        /// <summary>Always refuses.</summary>
        public LPStatusEasyGo241 PrepareAndCheck(string LicenceFile, string ProjectKey, string ModuleId, string Text,
                                                 bool Option1, bool Option2, ref string Reason)
        {
            Reason = "No licence component is available here, so no licence can be confirmed.";
            return LPStatusEasyGo241.statLicenceRefused;
        }
    }
}
