/*
 * Extension methods on PageCollection that stamp, add or remove artifacts on the pages of the
 * collection; every method except UpdatePagination walks the pages in order and works on each
 * page's Artifacts.
 */
using System;
using System.Collections.Generic;
using DraneZo;

namespace DraneZo
{
    public static class PageCollectionExtensions
    {
        /// <summary>
        ///    移除并添加新的页码
        /// </summary>
        /// <param name="pageCollection"></param>
        public static void UpdatePagination(this PageCollection pageCollection)
        {
            // All page-number work goes to PageNumberStamper.StampDocument with the whole
            // collection.
            PageNumberStamper.StampDocument(pageCollection);
        }

        /// <summary>
        /// 添加自定义页码
        /// </summary>
        /// <param name="artifacts"></param>
        public static void AddPagination(this PageCollection pageCollection, List<PaginationArtifact> artifacts)
        {
            // Every artifact in the list goes onto every page, so two pages and three artifacts
            // make six Add calls; an empty list changes nothing.
            foreach (var page in pageCollection)
            {
                foreach (var item in artifacts)
                {
                    page.Artifacts.Add(item);
                }
            }
        }

        /// <summary>
        ///     添加批次号
        /// </summary>
        public static void AddBatesNumbering(this PageCollection pageCollection, Action<BatesNArtifact> action)
        {
            // The caller's action configures one artifact before any page is touched, and that
            // same instance is then passed to each page.
            var artifact = new BatesNArtifact();
            action(artifact);
            foreach (var page in pageCollection)
            {
                page.Artifacts.Add(artifact);
            }
        }

        /// <summary>
        ///     添加批次号
        /// </summary>
        public static void AddBatesNumbering(this PageCollection pageCollection, BatesNArtifact artifact)
        {
            foreach (var page in pageCollection)
            {
                page.Artifacts.Add(artifact);
            }
        }

        /// <summary>
        ///     移除所有批次号
        /// </summary>
        public static void DeleteBatesNumbering(this PageCollection pageCollection)
        {
            foreach (var page in pageCollection)
            {
                var artifacts = page.Artifacts;
                foreach (var artifact in artifacts)
                {
                    // Only artifacts of type BatesNArtifact are deleted; all other artifacts on
                    // the page are kept.
                    if (artifact is BatesNArtifact)
                    {
                        artifacts.Delete(artifact);
                    }
                }
            }
        }
    }
}
