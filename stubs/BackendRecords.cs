// Stand-in for the game backend's records (Neocron.Pegasus.Data.Dto): the members this plug-in
// reads and sets, plus a product name for the product list to show.
using System;

namespace Neocron.Pegasus.Data.Dto
{
    public class Character
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Online { get; set; }
        public DateTime LastConnectTime { get; set; }
    }

    public class Products
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public int Flags { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// An account's details.
    /// </summary>
    public class Account
    {
        public int Id { get; set; }
        public DateTime BannedDate { get; set; }
        public int Gamepoints { get; set; }
    }

    /// <summary>
    /// The login of an account.
    /// </summary>
    public class User
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public byte[] GmFlags { get; set; }
    }

    public class AdditionalUserData
    {
        public int Id { get; set; }
        public string AssignedUser { get; set; }
    }
}

namespace Neocron.Pegasus.Data.Dto.Links
{
    public class AccountData
    {
        public User Account { get; set; }
        public Account Details { get; set; }
        public AdditionalUserData AdditionalData { get; set; }
    }
}
