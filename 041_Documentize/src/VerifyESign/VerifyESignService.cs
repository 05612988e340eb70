/*
 * Checks the signatures in one PDF and writes the verdict as indented JSON to verify_result.json
 * in the output directory, returning that path. The facade is bound to the input file, its
 * signature names are collected and each is verified in turn. The facade is disposed in the
 * finally block whether or not an exception occurs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using DraneZo;
using DraneZo.Facades;

namespace Documentize.VerifyESign;

public class VerifyESignService
{
    public async Task<string> ExecuteAsync(string inputFile, string outputDir)
    {
        PdfFileSignature signature = new PdfFileSignature();
        try
        {
            signature.BindPdf(inputFile);
            bool isValid = false;
            string verificationResult = "Document is not signed!";

            var signNames = new List<string>();

            // An unsigned document keeps isValid false and the "not signed" message, with an empty
            // Signatures list.
            if (signature.ContainsSignature())
            {
                isValid = true;
                foreach (string sigName in signature.GetSignNames(true))
                {
                    signNames.Add(sigName);
                    // Stops at the first failed signature, so Signatures lists the names up to and
                    // including that one, not every name.
                    if (!signature.VerifySignature(sigName))
                    {
                        isValid = false;
                        verificationResult = $"Signature '{sigName}' is invalid";
                        break;
                    }
                }
                if (isValid) verificationResult = "All signatures are valid";
            }

            var result = new { IsValid = isValid, Message = verificationResult, Signatures = signNames };
            var outputFile = Path.Combine(outputDir, "verify_result.json");
            await File.WriteAllTextAsync(outputFile, JsonSerializer.Serialize(result, new JsonSerializerOptions { WriteIndented = true }));
            return outputFile;
        }
        finally { signature?.Dispose(); }
    }
}
