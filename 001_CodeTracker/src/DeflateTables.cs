/// <summary>The fixed tables of DEFLATE (RFC 1951) and the building of canonical Huffman trees, for Inflater.</summary>
internal static class DeflateTables
{
    /// <summary>
    /// The order in which a dynamic block sends the code lengths of the code-length alphabet (RFC
    /// 1951, 3.2.7): the i-th length read belongs to symbol CodeLengthOrder[i].
    /// </summary>
    internal static readonly int[] CodeLengthOrder = { 16, 17, 18, 0, 8, 7, 9, 6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };

    /// <summary>
    /// Indexed by distance symbol 0 to 29, this gives the smallest distance of each symbol; adding
    /// the value of the extra bits from DistanceExtraBits at the same index gives the distance. For
    /// example, symbol 4 with its 1 extra bit gives 5 or 6.
    /// </summary>
    internal static readonly int[] DistanceBase =
    {
        1, 2, 3, 4, 5, 7, 9, 13, 17, 25, 33, 49, 65, 97, 129, 193, 257, 385, 513, 769,
        1025, 1537, 2049, 3073, 4097, 6145, 8193, 12289, 16385, 24577
    };

    internal static readonly int[] DistanceExtraBits =
    {
        0, 0, 0, 0, 1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7, 7, 8, 8, 9, 9, 10, 10, 11, 11, 12, 12, 13, 13
    };

    /// <summary>
    /// Indexed by length symbol minus 257; the last entry, 258, takes no extra bits.
    /// </summary>
    private static readonly int[] LengthBase =
    {
        3, 4, 5, 6, 7, 8, 9, 10, 11, 13, 15, 17, 19, 23, 27, 31, 35, 43, 51, 59, 67, 83, 99, 115, 131, 163, 195, 227, 258
    };

    private static readonly int[] LengthExtraBits =
    {
        0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4, 5, 5, 5, 5, 0
    };

    /// <summary>
    /// Built once, on the first read of FixedTrees, and then reused.
    /// </summary>
    private static HuffmanTrees fixedTrees;

    /// <summary>The trees of the fixed Huffman code.</summary>
    internal static HuffmanTrees FixedTrees
    {
        get
        {
            if (fixedTrees == null)
            {
                int[] literalLengths = new int[288];
                for (int i = 0; i < 288; i++)
                {
                    // The fixed code lengths of RFC 1951, 3.2.6: symbols 0-143 take 8 bits,
                    // 144-255 take 9, 256-279 take 7, and 280-287 take 8.
                    literalLengths[i] = i < 144 ? 8 : i < 256 ? 9 : i < 280 ? 7 : 8;
                }
                int[] distanceLengths = new int[30];
                for (int i = 0; i < 30; i++)
                {
                    // All 30 distance symbols of the fixed code take 5 bits.
                    distanceLengths[i] = 5;
                }
                fixedTrees = CreateTrees(CreateCodes(literalLengths), CreateCodes(distanceLengths));
            }
            return fixedTrees;
        }
    }

    internal static HuffmanTrees CreateTrees(CodeEntry[] literalCodes, CodeEntry[] distanceCodes)
    {
        return new HuffmanTrees { LengthTree = BuildTree(literalCodes), DistanceTree = BuildTree(distanceCodes) };
    }

    /// <summary>One code per symbol with the given lengths and its canonical value.</summary>
    internal static CodeEntry[] CreateCodes(int[] lengths)
    {
        CodeEntry[] codes = new CodeEntry[lengths.Length];
        for (int i = 0; i < lengths.Length; i++)
        {
            codes[i].Length = lengths[i];
        }
        AssignCodes(codes);
        return codes;
    }

    /// <summary>Gives each code its canonical value (RFC 1951, 3.2.2).</summary>
    internal static void AssignCodes(CodeEntry[] codes)
    {
        int maxLength = 0;
        foreach (CodeEntry code in codes)
        {
            if (code.Length > maxLength) maxLength = code.Length;
        }
        // count[n] is how many symbols have an n-bit code; a length of 0 marks an unused symbol
        // and is not counted, so count[0] stays 0.
        int[] count = new int[maxLength + 1];
        foreach (CodeEntry code in codes)
        {
            if (code.Length > 0) count[code.Length]++;
        }
        int[] next = new int[maxLength + 2];
        int value = 0;
        for (int bits = 1; bits <= maxLength; bits++)
        {
            // The first code of each length is the previous length's first code plus that length's
            // count, shifted left one bit. For example, lengths {2,1,3,3} give counts 1, 1 and 2
            // for lengths 1 to 3, so next[1]=0, next[2]=(0+1)<<1=2, and next[3]=(2+1)<<1=6.
            value = (value + count[bits - 1]) << 1;
            next[bits] = value;
        }
        for (int i = 0; i < codes.Length; i++)
        {
            if (codes[i].Length > 0)
            {
                // Symbols of one length get consecutive values in symbol order, so the example
                // above gives 10, 0, 110 and 111.
                codes[i].Value = next[codes[i].Length]++;
            }
        }
    }

    /// <summary>The decoding tree: from the highest bit of each code, 1 goes right, 0 goes left.</summary>
    internal static HuffmanNode BuildTree(CodeEntry[] codes)
    {
        HuffmanNode root = new HuffmanNode();
        for (int symbol = 0; symbol < codes.Length; symbol++)
        {
            int length = codes[symbol].Length;
            if (length == 0)
            {
                continue;
            }
            HuffmanNode node = root;
            // Bits are taken highest first because DEFLATE packs Huffman codes most-significant
            // bit first; nodes are created along the path as they are needed.
            for (int bit = length - 1; bit >= 0; bit--)
            {
                if (((codes[symbol].Value >> bit) & 1) != 0)
                {
                    node = node.Right ?? (node.Right = new HuffmanNode());
                }
                else
                {
                    node = node.Left ?? (node.Left = new HuffmanNode());
                }
            }
            node.IsLeaf = true;
            node.Symbol = (ushort)symbol;
        }
        return root;
    }

    internal static void GetLengthBase(int symbol, out int baseLength, out int extraBits)
    {
        // symbol must be 257 to 285. For example, 266 maps to index 9: base 13 with 1 extra bit,
        // so a length of 13 or 14.
        baseLength = LengthBase[symbol - 257];
        extraBits = LengthExtraBits[symbol - 257];
    }
}
