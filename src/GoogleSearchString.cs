/*
 * Turns a search-box query into a SQL WHERE fragment over one column. GetFilter normalizes the
 * text with PrepareFilter, then scans it one character at a time, keeping the current word in a
 * buffer. Blank-separated words become LIKE '%word%' tests joined by OR, and quoted phrases become
 * whole-word tests from GetFilterExactWord. Each '+' hands the terms after it to GetFilterAux,
 * whose result is ANDed in as a parenthesized group. The helpers receive the filter built so far
 * only to decide whether a leading OR or AND is needed, and blank input yields an empty string.
 */
using System;

namespace MINONO.Shared
{
    public class GoogleSearchString
    {
        #region Public Methods

        /// <summary>
        /// Returns the fragment wrapped in parentheses, or "" when nothing was parsed. Example:
        /// column Name and text a+b give ((Name LIKE '%a%') AND (Name LIKE '%b%') ). The column
        /// name goes into the SQL text exactly as given.
        /// </summary>
        public static string GetFilter(string strColumn, string strTextSearch)
        {
            string strFinalFilter = "";
            string strTmpFilter = "";
            string strSearchString = "";
            char chrCurrent;
            bool blnFound;
            int i = 0;

            //Convert wildcard '%' into '_' character and escape single quotes
            strTextSearch = strTextSearch.Trim().Replace("%", "_").Replace("'", "''");

            if (strTextSearch != "")
            {
                //Add blanks around "+" characters for easier processing
                strTextSearch = PrepareFilter(strTextSearch);

                // When the query holds a '+', the filter starts as "(" so that the term left of
                // the first '+' can close it. The helpers treat "(" like an empty filter and emit
                // no leading OR.
                if (strTextSearch.IndexOf("+") >= 0)
                    strFinalFilter = "(";

                while (i < strTextSearch.Length)
                {
                    chrCurrent = strTextSearch.Substring(i, 1).ToCharArray()[0];

                    switch ((int)chrCurrent)
                    {
                        case 32:
                            //If there is a string in the buffer then create the filter for a similar word
                            if (strSearchString != "")
                            {
                                strFinalFilter += GetFilterSimilarWord(strFinalFilter, strColumn, strSearchString);
                                strSearchString = "";
                            }

                            break;

                        case 34:
                            //Search for exact phrase
                            //Find next double quotes
                            blnFound = false;
                            i++;

                            while ((i < strTextSearch.Length) && (!blnFound))
                            {
                                chrCurrent = strTextSearch.Substring(i, 1).ToCharArray()[0];

                                if (chrCurrent == '"')
                                    blnFound = true;
                                else
                                {
                                    strSearchString = strSearchString + chrCurrent;
                                    i++;
                                }
                            }

                            if (strSearchString != "")
                            {
                                // The extra ")" closes the "(" opened for a '+' query when this
                                // phrase is the first term. The scan stops with i on the closing
                                // quote, which PrepareFilter guarantees exists, and the step at
                                // the loop bottom moves past it.
                                strFinalFilter += GetFilterExactWord(strFinalFilter, strColumn, strSearchString) + ((strFinalFilter == "(") ? ")" : "");
                                strSearchString = "";
                            }

                            break;

                        // A '+' closes the group to its left and ANDs the next group. With a
                        // leading '+' the filter is still "(", so the "(" is dropped and the terms
                        // after it are read by this loop as ordinary OR words.
                        case 43:
                            //AND condition between strings
                            //If there is a string in the buffer then create the filter for a similar word
                            if (strSearchString != "")
                            {
                                // Closes the "(" group with the word left of the '+'.
                                strFinalFilter += GetFilterSimilarWordAnd(strFinalFilter, strColumn, strSearchString);
                                strSearchString = "";
                            }

                            //Include strings on the "+" left
                            if (strFinalFilter == "(")
                                strFinalFilter = "";
                            else
                            {
                                // Reads the terms after this '+' up to the next '+' or the end of
                                // the text.
                                strTmpFilter = GetFilterAux(strColumn, strTextSearch, ref i);

                                if (strTmpFilter != "")
                                    strFinalFilter = strFinalFilter + " AND (" + strTmpFilter + ") ";

                                // GetFilterAux leaves i on the next '+' or at the end. Stepping
                                // back cancels the increment below, so that '+' reaches this case
                                // again and a+b+c becomes successive AND groups.
                                i--;
                            }
                            break;

                        default:
                            //Add character to the buffer
                            strSearchString = strSearchString + chrCurrent;
                            break;
                    }

                    i++;
                }

                // Flushes a word still in the buffer when the text ends without a blank.
                if (strSearchString != "")
                {
                    strFinalFilter += GetFilterSimilarWord(strFinalFilter, strColumn, strSearchString);
                    strSearchString = "";
                }

                if (strFinalFilter != "")
                    strFinalFilter = "(" + strFinalFilter + ")";
            }

            return strFinalFilter;
        }

        #endregion

        #region Private methods

        //strColumn : Column on which build the filter
        //strTextSearch : Text to filter in filter before the "+" character

        private static string GetFilterAux(string strColumn, string strTextSearch, ref int i)
        {
            // Builds an OR list for one '+' group in its own strFilter, so the first term carries
            // no leading OR. On return, i points at the '+' that ended the group or equals the
            // text length, and GetFilter relies on this.
            string strFilter = "";
            string strSearchString = "";
            char chrCurrent;
            bool blnFound = false;
            bool blnStop = false;

            //Move past the "+" sign
            i = i + 1;

            while (i < strTextSearch.Length)
            {
                chrCurrent = strTextSearch.Substring(i, 1).ToCharArray()[0];

                switch ((int)chrCurrent)
                {
                    case 32:
                        //If there is a string in the buffer then creat the filter for a similar word
                        if (strSearchString != "")
                        {
                            strFilter += GetFilterSimilarWord(strFilter, strColumn, strSearchString);
                            strSearchString = "";
                        }
                        break;

                    case 34:
                        //Search for exact phrase
                        //Find next double quotes
                        blnFound = false;
                        i = i + 1;

                        // The scan stops with i on the closing quote, so the step at the bottom of the
                        // loop moves past it and a '+' right after the phrase is still seen.
                        while ((i < strTextSearch.Length) && (!blnFound))
                        {
                            chrCurrent = strTextSearch.Substring(i, 1).ToCharArray()[0];

                            if (chrCurrent == '"')
                                blnFound = true;
                            else
                            {
                                strSearchString = strSearchString + chrCurrent;
                                i = i + 1;
                            }
                        }
                        if (strSearchString != "")
                        {
                            strFilter += GetFilterExactWord(strFilter, strColumn, strSearchString);
                            strSearchString = "";
                        }
                        break;

                    // A further '+' ends this group without consuming it, because the loop exits
                    // before the increment.
                    case 43:
                        //End of "+" condition
                        blnStop = true;
                        break;

                    default:
                        //Add character to the buffer
                        strSearchString = strSearchString + chrCurrent;
                        break;
                }

                if (blnStop)
                    break;

                i = i + 1;
            }

            if (strSearchString != "")
            {
                strFilter += GetFilterSimilarWord(strFilter, strColumn, strSearchString);
                strSearchString = "";
            }

            return strFilter;
        }

        /// <summary>
        /// Emits a substring match for the word left of a '+', followed by ")" to close the "("
        /// that GetFilter opened. The separator is " AND " unless the filter is empty or still "(".
        /// Example: filter "(" and word x give Name LIKE '%x%').
        /// </summary>
        private static string GetFilterSimilarWordAnd(string strFinalFilter, string strColumn, string strString)
        {
            string strFilter = "";

            strFilter = (((strFinalFilter == "") || (strFinalFilter == "(")) ? "" : " AND ") + strColumn + " LIKE '%" + strString + "%')";

            return strFilter;
        }

        /// <summary>
        /// Builds a whole-word match in which the phrase must be bounded by one of the bracketed
        /// LIKE character classes or by the start or end of the value. strString must be non-empty,
        /// which every caller checks before calling.
        /// </summary>
        private static string GetFilterExactWord(string strFinalFilter, string strColumn, string strString)
        {
            string strFilter = "";
            string strStartCharacters = "";
            string strEndCharacters = "";
            bool blnStarts = false;
            bool blnEnds = false;

            strStartCharacters = "[ .,+-=x%/\\()@$*^&º:;±]";
            strEndCharacters = "[ .,+-=x%/\\()@$*^&º:;±]";

            //If first character is among those expressed in char(x) classes beneath, overwrite start class
            int i = strString.Substring(0, 1).ToCharArray()[0];
            //char(47): / or slash
            //char(61): = or equal
            //char(167): § or paragraph
            //char(186): º or ordinal indicator
            //char(177): ± or plus/minus
            //char(40): ( or open parenthesis
            //we leave minus outside the list beneath and treat it differently
            if ((i == 47 || i == 61 || i == 167 || i == 186 || i == 177 || i == 40) || i == 45)
            {
                // The leading '%' lets any text precede the symbol, so blnStarts selects the
                // pattern sets below that omit the start class.
                strString = "%" + strString;
                blnStarts = true;
            }

            if (((i > 64) && (i < 91)) || //A-Z
                ((i > 96) && (i < 123)))  //a-z
            {
                // A phrase starting with a letter also accepts a digit as its neighbour. Example:
                // abc matches within 12abc3 through '%[...0-9]abc[...0-9]%'.
                strStartCharacters = "[ .,+-=x%/\\()@$*^&º:;±0-9]";
                strEndCharacters = "[ .,+-=x%/\\()@$*^&º:;±0-9]";
            }

            //if last character is among those expressed in char(x) classes beneath, overwrite end class
            i = strString.Substring(strString.Length - 1, 1).ToCharArray()[0];
            //char(40) to char(47): ( ) * + , - . /
            //char(58) to char(62): : ; < = >
            //char(167): § or paragraph
            //char(186): º or ordinal indicator
            //char(177): ± or plus/minus
            if ((((i > 39) && (i < 48)) || ((i > 57) && (i < 63)) || (i == 167) || (i == 186) || (i == 177)))
            {
                // A trailing '%' lets any text follow the symbol, so blnEnds selects the pattern
                // sets that omit the end class.
                strString = strString + "%";
                blnEnds = true;
            }

            // A phrase ending in a digit may be followed by a letter in A-Z, and this replaces any
            // end class set above. Example: M8 matches the start of M8X through 'M8[...A-Z]%'.
            if ((i > 47) && (i < 58))   //0-9
                strEndCharacters = "[ .,+-=x%/\\()@$*^&º:;±A-Z]";

            // Terms are ORed with earlier ones, except when the filter is empty or holds only the
            // opening "(".
            strFilter = (((strFinalFilter == "") || (strFinalFilter == "(")) ? "" : " OR ");

            // The four alternatives match the phrase inside the value, at its start, at its end,
            // and as the whole value. Example: abc with neither flag yields '%[..]abc[..]%',
            // 'abc[..]%', '%[..]abc' and 'abc'.
            if (!blnStarts && !blnEnds)
                strFilter = strFilter + strColumn + " LIKE '%" + strStartCharacters + strString + strEndCharacters + "%'" +
                                       " OR " + strColumn + " LIKE '" + strString + strEndCharacters + "%'" +
                                       " OR " + strColumn + " LIKE '%" + strStartCharacters + strString + "'" +
                                       " OR " + strColumn + " LIKE '" + strString + "'";
            else if (blnStarts && !blnEnds)
                strFilter = strFilter + strColumn + " LIKE '" + strString + strEndCharacters + "%'" +
                                       " OR " + strColumn + " LIKE '" + strString + "'";
            else if (!blnStarts && blnEnds)
                strFilter = strFilter + strColumn + " LIKE '%" + strStartCharacters + strString + "'" +
                                       " OR " + strColumn + " LIKE '" + strString + "'";
            else if (blnStarts && blnEnds)
                strFilter = strFilter + strColumn + " LIKE '" + strString + "'";

            return strFilter;
        }

        private static string GetFilterSimilarWord(string strFinalFilter, string strColumn, string strString)
        {
            string strFilter = "";

            // Plain word term, ORed with earlier terms. Example: after Name LIKE '%a%', word b
            // adds OR Name LIKE '%b%'.
            strFilter = ((strFinalFilter == "") || (strFinalFilter == "(") ? "" : " OR ") + strColumn + " LIKE '%" + strString + "%'";

            return strFilter;
        }

        private static string PrepareFilter(string strTextSearch)
        {
            string strFilter = "";
            string strAux = "";
            char chrCurrent;
            bool blnFound;

            int i = 0;

            while (i < strTextSearch.Length)
            {
                chrCurrent = strTextSearch.Substring(i, 1).ToCharArray()[0];

                switch ((int)chrCurrent)
                {
                    // Only one blank per run is kept, and it is dropped when a '+' follows.
                    // Because the input was trimmed, a blank is never the last character, so
                    // reading position i after the increment stays within the text.
                    case 32:
                        //blank character
                        //get the next character
                        strAux = chrCurrent.ToString();
                        i++;

                        chrCurrent = strTextSearch.Substring(i, 1).ToCharArray()[0];

                        while ((chrCurrent == ' ') && (i < strTextSearch.Length))
                        {
                            i++;
                            chrCurrent = strTextSearch.Substring(i, 1).ToCharArray()[0];
                        }

                        if ((i < strTextSearch.Length) && (chrCurrent != '+'))
                            strFilter += strAux;

                        break;

                    case 34:
                        //Search for exact phrase
                        //Find next double quotes
                        blnFound = false;
                        // The quote is saved in strAux so that an unterminated phrase is closed by
                        // appending it at the end. The phrase text, blanks and '+' included, is
                        // copied unchanged.
                        strAux = chrCurrent.ToString();
                        strFilter += chrCurrent.ToString();
                        i++;

                        while ((i < strTextSearch.Length) && (!blnFound))
                        {
                            chrCurrent = strTextSearch.Substring(i, 1).ToCharArray()[0];
                            strFilter += chrCurrent.ToString();

                            if (chrCurrent == '"')
                                blnFound = true;

                            i++;
                        }

                        if ((i >= strTextSearch.Length) && (!blnFound)) //Double quote not found!
                            strFilter += strAux;

                        break;

                    case 43:
                        //'+' character
                        strFilter += chrCurrent.ToString();
                        // Blanks and extra '+' signs after a '+' are skipped. Example: a + +b
                        // becomes a+b.
                        i++;

                        while ((i < strTextSearch.Length) && ((strTextSearch[i] == ' ') || (strTextSearch[i] == '+')))
                        {
                            i++;
                        }
                        break;

                    default:
                        strFilter += chrCurrent.ToString();
                        i++;
                        break;
                }
            }

            return strFilter;
        }

        #endregion
    }
}
