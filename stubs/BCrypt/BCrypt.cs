// Stand-in for the BCrypt.Net version the first commit was written against: it has
// HashPassword(string, SaltRevision) and SaltRevision.Revision2B, which no served BCrypt.Net
// has. This shim keeps those two calls and Verify, and hands the work on to BCrypt.Net-Next
// 4.0.3, referenced under the extern alias BCryptNext so the two namespaces don't clash.
extern alias BCryptNext;

namespace BCrypt.Net
{
    public enum SaltRevision
    {
        Revision2B
    }

    public static class BCrypt
    {
        public static string HashPassword(string input, SaltRevision saltRevision)
        {
            return BCryptNext::BCrypt.Net.BCrypt.HashPassword(input, BCryptNext::BCrypt.Net.BCrypt.GenerateSalt(11, 'b'));
        }

        public static bool Verify(string text, string hash)
        {
            return BCryptNext::BCrypt.Net.BCrypt.Verify(text, hash);
        }
    }
}
