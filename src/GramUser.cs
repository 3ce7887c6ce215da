/*
 * Holds one user's account fields as public strings, all null until assigned, with no validation
 * or serialization attributes.
 */
namespace user
{
    public class GramUser
    {
        public string email;
        public string firstName;
        public string lastName;
        public string accountState;
        public string accountType;
        public string country;
        public string guid;
        public string id;
        public string postalCode;
    }
}
