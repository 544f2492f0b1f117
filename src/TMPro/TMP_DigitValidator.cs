using UnityEngine;

namespace TMPro {
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator {
        
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch) {
            
            // Check if input character is a numeric character.
            if (ch >= '0' && ch <= '9') {
                // Advances the caret past the accepted digit.
                pos += 1;

                 // Return the character
                return ch;
            }

            // Invalid character
            return (char)0;
        }
    }
}
