namespace PrileRex.Common.Entries
{
    /// <summary>
    /// Credentials of an entry (RASCREDENTIALS), the pre-shared key included.
    /// </summary>
    public class VpnCredential
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }

        public string SharedSecret { get; set; }
    }
}
