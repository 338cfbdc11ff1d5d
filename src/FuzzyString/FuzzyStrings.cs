namespace FuzzyString
{
    /// <summary>
    /// This enum represents the various comparison options that can be used with the various CompareMatch overloads.
    /// </summary>
    /// <remarks>
    /// This enum represents the various comparison options that can be used with the various CompareMatch overloads.
    /// </remarks>
    public enum FuzzyStringComparisonOptions
    {
        /// <summary>
        /// Use the Hamming Distance algorithm to calculate the similarity between the two strings (better suited for strings of equal length).
        /// According to Wikipedia: "The Hamming distance between two strings of equal length is the
        /// number of positions at which the corresponding symbols are different".
        /// </summary>
        UseHammingDistance = 0,

        /// <summary>
        /// Use the Jaccard Distance algorithm to calculate the similarity between the two strings.
        /// </summary>
        UseJaccardDistance = 1,

        /// <summary>
        /// Use the Jaro Distance algorithm to calculate the similarity between the two strings.
        /// The Jaro Distance Metric is designed and best suited for short strings such as person names.
        /// </summary>
        UseJaroDistance = 2,

        /// <summary>
        /// Use the Jaro-Winkler Distance algorithm to calculate the similarity between the two strings.
        /// </summary>
        UseJaroWinklerDistance = 3,

        /// <summary>
        /// Use the Levenshtein Distance algorithm to calculate the similarity between the two strings.
        /// According to Wikipedia: "The Levenshtein distance between two strings is defined as the minimum
        /// number of edits needed to transform one string into the other".
        /// </summary>
        UseLevenshteinDistance = 4,

        /// <summary>
        /// Use the Longest common subsequence Distance algorithm to calculate the similarity between the two strings.
        /// </summary>
        UseLongestCommonSubsequence = 5,

        /// <summary>
        /// Use the Longest Common Substring Distance algorithm to calculate the similarity between the two strings.
        /// </summary>
        UseLongestCommonSubstring = 6,

        /// <summary>
        /// Use the Normalized Levenshtein Distance algorithm to calculate the similarity between the two strings.
        /// The normalized version yields a measure of similarity where 0 represents a perfect match
        /// and 1 represents maximal dissimilarity.
        /// </summary>
        UseNormalizedLevenshteinDistance = 7,

        /// <summary>
        /// Use the Overlap Coefficient algorithm to calculate the similarity between the two strings.
        /// </summary>
        UseOverlapCoefficient = 8,

        /// <summary>
        /// Use the Ratcliff-Obershelp Similarity algorithm to calculate the similarity between the two strings.
        /// According to Wikipedia: "This algorithm is based on identifying the longest common substring between
        /// the strings and recursively identifying longest common substrings in the non matching regions on
        /// either side of that longest common substring until there are no common regions left".
        /// </summary>
        UseRatcliffObershelpSimilarity = 9,

        /// <summary>
        /// Use the Sorensen-Dice Distance algorithm to calculate the similarity between the two strings.
        /// </summary>
        UseSorensenDiceDistance = 10,

        /// <summary>
        /// Use the Tanimoto Coefficient algorithm to calculate the similarity between the two strings.
        /// </summary>
        UseTanimotoCoefficient = 11,

        /// <summary>
        /// Take case into account when comparing characters within the two strings.
        /// </summary>
        CaseSensitive = 12
    }

    /// <summary>
    /// This enum specifies how far two strings must match to be judged as similar or not. This option is used by the DifferenceThreshold property of
    /// the FuzzyStringComparer class.
    /// </summary>
    public enum FuzzyStringComparisonTolerance
    {
        /// <summary>
        /// Require a higher percentage similarity when comparing two strings to judge that they are similar.
        /// </summary>
        Strong = 0,

        /// <summary>
        /// Require a normal percentage similarity when comparing two strings to judge that they are similar.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Require a lower percentage similarity when comparing two strings to judge that they are similar.
        /// </summary>
        Weak = 2,

        /// <summary>
        /// Used to mentally flag when a percentage number is specified by the callee.
        /// </summary>
        Manual = 3
    }
}
