/*
 * Formats digit input into a phone mask like (555) 123-4567 as it is typed, changing the text and
 * caret position through the ref parameters. A non-digit is rejected by returning (char)0. For a
 * digit, the current text length picks one case of a switch, which appends the digit plus any
 * bracket, space or hyphen due at that spot and sets pos just past the result.
 */
using UnityEngine;

namespace TMPro {
    [System.Serializable] 
    public class TMP_PhoneNumberValidator : TMP_InputValidator {

        /// <summary>
        /// Custom text input validation function
        /// </summary>
        /// <param name="text">Text.</param>
        /// <param name="pos">Position within text.</param>
        /// <param name="ch">Character to validate</param>
        /// <returns></returns>
        public override char Validate(ref string text, ref int pos, char ch) {
            // Writes a log line on every call, including calls for rejected characters.
            Debug.Log("Trying to validate...");
            if (ch < '0' || ch > '9') // Check if input character is a numeric character.
                return (char)0; // Invalid character
            
            int length = text.Length;

            // The loop visits every case from 0 up to the current length, but text changes only in
            // the case equal to the length. pos is assigned on each pass, so the value from the
            // last pass wins. Past length 13 no case appends anything, and pos ends at 14 from
            // case 13.
            for (int i = 0; i < length + 1; i++) {
                switch (i) {
                    // Empty text gets an opening bracket before the digit, so '5' gives "(5" and
                    // pos 2.
                    case 0:
                        if (i == length)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text = text + ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text = text + ch;
                        pos = 3;
                        break;
                    // The third digit closes the area group: "(55" plus '1' gives "(551) " with
                    // pos 6, already past the space.
                    case 3:
                        if (i == length)
                            text = text + ch + ')' + ' ';
                        pos = 6;
                        break;
                    // Cases 4, 5 and 9 cover text that lacks the separator due at that spot, such
                    // as "(551" after one was deleted; the missing ") ", space or hyphen is added
                    // before the digit.
                    case 4:
                        if (i == length)
                            text = text + ')' + ' ' + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                            text = text + ' ' + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text = text + ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text = text + ch;
                        pos = 8;
                        break;
                    // "(551) 12" plus '3' gives "(551) 123-" and pos 10, past the hyphen.
                    case 8:
                        if (i == length)
                            text = text + ch + '-';
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text = text + '-' + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text = text + ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text = text + ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text = text + ch;
                        pos = 13;
                        break;
                    case 13:
                        if (i == length)
                            text = text + ch;
                        pos = 14;
                        break;
                    default:
                        break;
                }
            }

            // Every digit is returned, including when the text already holds 14 or more characters
            // and nothing was appended.
            return ch;
        }
    }
}
