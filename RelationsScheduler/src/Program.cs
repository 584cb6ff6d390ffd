using System;

namespace RelationsScheduler
{
    class Program
    {
        /// <summary>
        /// With a number, prints that user's name and e-mail address; otherwise the e-mail address
        /// of the user with that name.
        /// </summary>
        static void Main(string[] args)
        {
            int userID;

            if (int.TryParse(args[0], out userID))
            {
                Console.WriteLine(DatabaseHelper.GetUserNameById(userID));
                Console.WriteLine(DatabaseHelper.GetUserEmailById(userID));
            }
            else
            {
                Console.WriteLine(DatabaseHelper.GetUserEmailByUserName(args[0]));
            }
        }
    }
}
