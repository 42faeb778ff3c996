/*
 * Checks a tax registration number: it must be exactly nine digits, start with an allowed digit,
 * and end with a weighted mod-11 check digit.
 */
using System;
using System.Text.RegularExpressions;
namespace IXDETO.SAFTAnalyserLite.SAFT.Validations {
    static class Validations {
        internal static bool CheckTaxRegistrationNumber(string taxRegistrationNumber) {
            if (string.IsNullOrEmpty(taxRegistrationNumber))
                return false;

            if (IsNumeric(taxRegistrationNumber) && taxRegistrationNumber.Length == 9) {
                int soma;
                var primeiroDigito = taxRegistrationNumber[0];
                // Only numbers starting with 1, 2, 5, 6, 8 or 9 can pass; any other first digit
                // returns false.
                if (primeiroDigito.Equals('1') || primeiroDigito.Equals('2') || primeiroDigito.Equals('5') || primeiroDigito.Equals('6') || primeiroDigito.Equals('8') || primeiroDigito.Equals('9')) {
                    soma = Convert.ToInt16(primeiroDigito.ToString()) * 9;
                    // The first digit has weight 9 and digits two to eight have weights 8 down to
                    // 2.
                    for (int i = 2; i <= 8; i++) {
                        soma = soma + Convert.ToInt16(taxRegistrationNumber[i - 1].ToString()) * (10 - i);
                    }
                    // Example: 123456789 gives 9+16+21+24+25+24+21+16 = 156, and 156 % 11 = 2, so
                    // 11 - 2 = 9, which matches the last digit.
                    soma = 11 - soma % 11;
                    // Results 10 and 11, from remainders 1 and 0, both become check digit 0.
                    if (soma >= 10) {
                        soma = 0;
                    }
                    if (soma.ToString().Equals(taxRegistrationNumber[8].ToString())) {
                        return true;
                    }
                }
            }
            return false;
        }

        internal static bool IsNumeric(string inputString) {
            // Matches one or more ASCII digits only, so signs, spaces and decimal points fail.
            Regex rx = new Regex(@"^[0-9]+$");

            return rx.IsMatch(inputString);
        }

    }
}
