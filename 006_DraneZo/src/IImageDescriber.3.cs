/*
 * Describes a DocumentCollection's images asynchronously into a result list; the CancellationToken
 * is nullable, so null may be passed.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;

       internal interface IImageDescriber
    {
        System.Threading.Tasks.Task<System.Collections.Generic.List<DraneZo.AI.ImageDescriptionResult>> DescribeImagesAsync(DraneZo.AI.DocumentCollection documents , System.Nullable<System.Threading.CancellationToken> cancellationToken);
    }
