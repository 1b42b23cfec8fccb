namespace ElveRo.PG5.Printing
{
    /// <summary>What the header and footer of a printed page tell about the document.</summary>
    public class PrintInformation
    {
        public string FileName = string.Empty;
        public string CPUName = string.Empty;
        public string ProjectName = string.Empty;
        public string UserName = string.Empty;

        /// <summary>
        /// Replaces [File], [CPU], [Project], [User], [Date] and [Page] in a header or footer text.
        /// </summary>
        public string Expand(string sText, int iPage)
        {
            if (string.IsNullOrEmpty(sText)) return string.Empty;
            return sText.Replace("[File]", FileName).Replace("[CPU]", CPUName).Replace("[Project]", ProjectName)
                .Replace("[User]", UserName).Replace("[Date]", System.DateTime.Now.ToShortDateString())
                .Replace("[Page]", iPage.ToString()).Trim();
        }
    }
}
