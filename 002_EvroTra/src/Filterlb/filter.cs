/*
 * Replaces each run of characters other than letters, digits, @, dot, apostrophe, space,
 * underscore and hyphen with one underscore, so "a<<b>c" becomes "a_b_c".
 */
namespace Filterlb
{
    using System;
    using System.Text.RegularExpressions;

   public class filter
    {
        private string filtered;

        //regex format
        private Regex re;
         public filter()
        {
             filtered="";
        }

        public string getfilter(string userInput)
        {
            //regex to filter the characters
            re = new Regex("([^A-Za-z0-9@.' _-]+)");

           
            filtered = re.Replace(userInput, "_");
            return filtered;
        }

    }
}
