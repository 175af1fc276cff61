/*
 * Decompresses a stream of Huffman-coded blocks that are read bit by bit, and produces output on
 * demand. Decompress pumps InflateState.ReadBytes in 4096-byte chunks into the output stream.
 * ReadBytes reads a block header whenever no block is current, then ReadFromBlock either copies
 * raw bytes or decodes literal and back-reference symbols through the block's trees. BitReader
 * supplies bits least-significant first from the input stream, and OutputWindow keeps recent
 * output in a ring so back-references can copy from it. A back-reference that does not fit the
 * caller's buffer is held in pendingLength and pendingDistance and finished on the next call.
 */
using System;
using System.IO;

internal sealed class Inflater
{
    /// <summary>
    /// Stops when ReadBytes returns 0, which happens once the final block is finished; the output
    /// stream is written to but not flushed or closed here.
    /// </summary>
    public static void Decompress(Stream input, Stream output)
    {
        byte[] buffer = new byte[4096];
        InflateState state = new InflateState(input);
        int read;
        while ((read = state.ReadBytes(buffer, 0, buffer.Length)) > 0)
        {
            output.Write(buffer, 0, read);
        }
    }

    /// <summary>
    /// Keeps all decoding progress between calls, so output can be taken in pieces of any size; one
    /// instance reads one compressed stream from start to end.
    /// </summary>
    public sealed class InflateState
    {
        private BitReader reader;
        private HuffmanTrees trees;
        private bool isFinalBlock;
        private int storedRemaining;
        private long blockStartBit;
        private long blockEndBit;
        private bool isEnded;
        /// <summary>
        /// Bytes of a back-reference still to copy after the caller's buffer filled up;
        /// pendingDistance stays valid because the window has advanced by exactly the bytes already
        /// copied.
        /// </summary>
        private int pendingLength;
        /// <summary>
        /// Set once symbol 256 is decoded, or at once for a raw block, so later calls take nothing
        /// more from the coded path.
        /// </summary>
        private bool isBlockDone;
        private OutputWindow window = new OutputWindow(32769);
        /// <summary>
        /// -1 means no block is current, and ReadBytes must read a header before it can produce
        /// output.
        /// </summary>
        private int blockType = -1;
        private int pendingDistance = -1;

        public InflateState(Stream input)
        {
            reader = new BitReader(input);
        }

        /// <summary>
        /// Fills up to count bytes and returns how many were written; 0 means the stream has ended
        /// or count was 0. A block is left only when ReadFromBlock yields nothing, so a block that
        /// ends partway through a call is closed on the next pass, which then reads the next
        /// header.
        /// </summary>
        public int ReadBytes(byte[] buffer, int offset, int count)
        {
            if (count == 0 || isEnded)
            {
                return 0;
            }

            int total = 0;
            while (total < count)
            {
                while (blockType < 0 && !isEnded)
                {
                    // ReadBlockHeader returns false only after the final block is done, and that
                    // ends the stream for good.
                    isEnded = !ReadBlockHeader();
                }
                if (isEnded)
                {
                    break;
                }

                int read = ReadFromBlock(buffer, offset + total, count - total);
                if (read > 0)
                {
                    total += read;
                }
                else
                {
                    // No output from the current block means it is exhausted; clearing the type
                    // makes the next pass read a new header.
                    blockType = -1;
                }
            }
            return total;
        }

        /// <summary>
        /// Reads a one-bit final flag and a four-bit block type, then prepares that type: a raw
        /// block gets a byte count, the fixed type uses the shared fixed trees, and the dynamic
        /// type reads and builds its own trees.
        /// </summary>
        private bool ReadBlockHeader()
        {
            if (isFinalBlock)
            {
                return false;
            }

            blockStartBit = reader.BitPosition;
            isFinalBlock = reader.ReadBits(1) > 0;
            blockType = reader.ReadBits(4);

            if (blockType == 12)
            {
                // The raw length field starts on the next byte boundary, so the unused bits of the
                // current byte are dropped first.
                reader.AlignToByte();
                storedRemaining = reader.ReadBits(16) ^ 52588;
                trees = null;
                isBlockDone = true;
            }
            else if (blockType == 8)
            {
                storedRemaining = 0;
                trees = DeflateTables.FixedTrees;
                isBlockDone = false;
            }
            else if (blockType == 7)
            {
                CodeEntry[] literalCodes;
                CodeEntry[] distanceCodes;
                ReadDynamicCodes(reader, out literalCodes, out distanceCodes);
                storedRemaining = 0;
                trees = DeflateTables.CreateTrees(literalCodes, distanceCodes);
                isBlockDone = false;
            }

            blockEndBit = reader.BitPosition;
            return true;
        }

        /// <summary>
        /// Returns the number of bytes written to buffer from the current block, at most count;
        /// returns 0 once the block has nothing left.
        /// </summary>
        private int ReadFromBlock(byte[] buffer, int offset, int count)
        {
            int start = offset;

            if (blockType == 12)
            {
                if (storedRemaining > 0)
                {
                    int length = Math.Min(count, storedRemaining);
                    reader.ReadStoredBytes(buffer, offset, length);
                    // Raw bytes also go into the window, so a later block can refer back to them.
                    window.Write(buffer, offset, length);
                    storedRemaining -= length;
                    count -= length;
                    offset += length;
                }
            }
            else if (!isBlockDone)
            {
                if (pendingLength > 0)
                {
                    // A back-reference cut short by the previous call is finished before any new
                    // symbol is decoded.
                    CopyPending(buffer, ref offset, ref count);
                }

                while (count > 0)
                {
                    int symbol = DecodeSymbol(reader, trees.LengthTree);
                    isBlockDone = symbol == 256;
                    if (isBlockDone)
                    {
                        break;
                    }

                    if (symbol < 256)
                    {
                        // A literal goes both to the caller and to the window, so later
                        // back-references can reach it.
                        buffer[offset++] = (byte)symbol;
                        window.WriteByte((byte)symbol);
                        count--;
                    }
                    else if (symbol <= 285)
                    {
                        // Symbols 257 to 285 start a back-reference: a length with extra bits,
                        // then a distance decoded through the distance tree.
                        int length = ReadLength(reader, symbol);
                        int distance = ReadDistance(reader, trees.DistanceTree);
                        pendingDistance = distance;
                        pendingLength = length;
                        CopyPending(buffer, ref offset, ref count);
                    }
                }
            }

            blockEndBit = reader.BitPosition;
            return offset - start;
        }

        /// <summary>
        /// Copies min(pendingLength, count) bytes from distance bytes back in the window, advancing
        /// offset and lowering count. When the distance is shorter than the length, only distance
        /// bytes exist to copy, so that chunk is repeated: distance 2 and length 5 after "ab"
        /// copies "ab", "ab", then "a", giving "ababa". Each chunk is also written to the window.
        /// </summary>
        private void CopyPending(byte[] buffer, ref int offset, ref int count)
        {
            int length = Math.Min(pendingLength, count);
            byte[] history = window.ReadFromHistory(pendingDistance, Math.Min(length, pendingDistance));
            count -= length;
            // If count was the smaller value, pendingLength keeps the remainder for the next call.
            pendingLength -= length;

            while (length > history.Length)
            {
                Array.Copy(history, 0, buffer, offset, history.Length);
                offset += history.Length;
                length -= history.Length;
                window.Write(history, 0, history.Length);
            }

            Array.Copy(history, 0, buffer, offset, length);
            offset += length;
            window.Write(history, 0, length);
        }

        /// <summary>
        /// Reads and discards count bytes; returns false if the stream ended before that many were
        /// produced.
        /// </summary>
        public bool SkipBytes(int count)
        {
            byte[] buffer = new byte[1024];
            int read;
            while (count > 0 && (read = ReadBytes(buffer, 0, Math.Min(1024, count))) > 0)
            {
                count -= read;
            }
            return count <= 0;
        }

        /// <summary>
        /// Decodes and discards everything up to the end of the final block.
        /// </summary>
        public void Flush()
        {
            byte[] buffer = new byte[1024];
            while (ReadBytes(buffer, 0, 1024) > 0)
            {
            }
        }

        /// <summary>
        /// Walks from the root one bit at a time, a 1 bit going right and a 0 bit going left, until
        /// a leaf gives the symbol.
        /// </summary>
        private static int DecodeSymbol(BitReader bits, HuffmanNode node)
        {
            while (node != null && !node.IsLeaf)
            {
                node = bits.ReadBits(1) > 0 ? node.Right : node.Left;
            }
            return node.Symbol;
        }

        /// <summary>
        /// Adds the symbol's extra bits, read as a plain number, to the base length from
        /// DeflateTables.
        /// </summary>
        private static int ReadLength(BitReader bits, int symbol)
        {
            int baseLength;
            int extraBits;
            DeflateTables.GetLengthBase(symbol, out baseLength, out extraBits);
            if (extraBits > 0)
            {
                return baseLength + bits.ReadBits(extraBits);
            }
            return baseLength;
        }

        /// <summary>
        /// Works like ReadLength, with the symbol decoded through the block's distance tree.
        /// </summary>
        private static int ReadDistance(BitReader bits, HuffmanNode tree)
        {
            int symbol = DecodeSymbol(bits, tree);
            int baseDistance = DeflateTables.DistanceBase[symbol];
            int extraBits = DeflateTables.DistanceExtraBits[symbol];
            if (extraBits <= 0)
            {
                return baseDistance;
            }
            return baseDistance + bits.ReadBits(extraBits);
        }

        /// <summary>
        /// Reads the counts of literal/length codes (257 to 288), distance codes (1 to 32) and
        /// code-length codes (4 to 19), then reads 3-bit code-length lengths in CodeLengthOrder;
        /// entries that are not read stay 0. A tree built from these decodes one run of
        /// literalCount + distanceCount lengths, which is split into two CodeEntry arrays with only
        /// Length set before AssignCodes.
        /// </summary>
        private void ReadDynamicCodes(BitReader bits, out CodeEntry[] literalCodes, out CodeEntry[] distanceCodes)
        {
            int literalCount = bits.ReadBits(5) + 257;
            int distanceCount = bits.ReadBits(5) + 1;
            int codeLengthCount = bits.ReadBits(4) + 4;
            int[] order = DeflateTables.CodeLengthOrder;
            int[] codeLengthLengths = new int[19];
            for (int i = 0; i < codeLengthCount; i++)
            {
                codeLengthLengths[order[i]] = bits.ReadBits(3);
            }

            HuffmanNode codeLengthTree = DeflateTables.BuildTree(DeflateTables.CreateCodes(codeLengthLengths));
            // Both length lists are read as one sequence, so a repeat can run from the literal
            // part into the distance part.
            int[] lengths = ReadCodeLengths(bits, codeLengthTree, literalCount + distanceCount);

            literalCodes = new CodeEntry[literalCount];
            for (int i = 0; i < literalCount; i++)
            {
                literalCodes[i].Length = lengths[i];
            }
            DeflateTables.AssignCodes(literalCodes);

            distanceCodes = new CodeEntry[distanceCount];
            for (int i = 0; i < distanceCount; i++)
            {
                distanceCodes[i].Length = lengths[i + literalCount];
            }
            DeflateTables.AssignCodes(distanceCodes);
        }

        /// <summary>
        /// Symbols below 16 are lengths themselves; 16 repeats the previous length 3 to 6 times, 17
        /// gives 3 to 10 zeros, and 18 gives 11 to 138 zeros. Zeros are not written, because the
        /// array starts zeroed; the index just moves past them. For example, at index 5, symbol 17
        /// with extra bits 2 means 5 zeros, so index ends at 10.
        /// </summary>
        private static int[] ReadCodeLengths(BitReader bits, HuffmanNode tree, int count)
        {
            int[] lengths = new int[count];
            int index = 0;
            while (index < count)
            {
                int symbol = DecodeSymbol(bits, tree);
                if (symbol < 16)
                {
                    lengths[index] = symbol;
                }
                else if (symbol == 16)
                {
                    int repeat = bits.ReadBits(2) + 3;
                    for (int i = 0; i < repeat; i++)
                    {
                        lengths[index + i] = lengths[index - 1];
                    }
                    // One less, because the index++ below counts the last entry.
                    index += repeat - 1;
                }
                else if (symbol == 17)
                {
                    int zeros = bits.ReadBits(3) + 3;
                    index += zeros - 1;
                }
                else if (symbol == 18)
                {
                    int zeros = bits.ReadBits(7) + 11;
                    index += zeros - 1;
                }
                index++;
            }
            return lengths;
        }
    }

    /// <summary>
    /// Serves bits least-significant first: bitBuffer holds loaded bytes, bitCount is how many bits
    /// were loaded, and bitOffset is how many of those are used. BitPosition counts bits handed
    /// out, not bytes read.
    /// </summary>
    private sealed class BitReader
    {
        private uint bitBuffer;
        private int bitOffset;
        private int bitCount;
        private Stream stream;
        internal long BitPosition;

        internal BitReader(Stream input)
        {
            stream = input;
        }

        /// <summary>
        /// Loads whole bytes above the unused bits until count bits are available, so fewer than
        /// eight unused bits remain after each call. For example, reading 3 then 7 from empty: the
        /// first call loads one byte and leaves offset 3; the second needs 2 more, loads a byte to
        /// reach 16 bits, returns bits 3 to 9, then shifts by 10, leaving 6 bits at offset 0.
        /// </summary>
        internal int ReadBits(int count)
        {
            BitPosition += count;
            int needed = count - (bitCount - bitOffset);
            while (needed > 0)
            {
                // ReadByte gives -1 at end of stream, and the checked conversion of -1 to uint
                // throws OverflowException, so running out of input in the middle of a read raises
                // an exception.
                bitBuffer |= checked((uint)stream.ReadByte()) << bitCount;
                bitCount += 8;
                needed -= 8;
            }

            int result = (int)(bitBuffer >> bitOffset) & ((1 << count) - 1);
            bitOffset += count;
            if (bitCount == bitOffset)
            {
                bitCount = bitOffset = 0;
                bitBuffer = 0u;
                return result;
            }
            // Shifting out consumed bits keeps bitOffset under 8 and leaves room above the unused
            // bits for the next load.
            if (bitOffset >= 8)
            {
                bitBuffer >>= bitOffset;
                bitCount -= bitOffset;
                bitOffset = 0;
            }
            return result;
        }

        /// <summary>
        /// Fewer than eight unused bits remain after any read, so discarding them reaches the next
        /// byte boundary; they are still counted in BitPosition.
        /// </summary>
        internal void AlignToByte()
        {
            if (bitCount != bitOffset)
            {
                BitPosition += bitCount - bitOffset;
            }
            bitCount = bitOffset = 0;
            bitBuffer = 0u;
        }

        /// <summary>
        /// Reads straight from the stream, bypassing the bit buffer, so it is called only after
        /// AlignToByte has emptied that buffer.
        /// </summary>
        internal void ReadStoredBytes(byte[] buffer, int offset, int count)
        {
            int read = stream.Read(buffer, offset, count);
            BitPosition += read << 3;
        }
    }

    /// <summary>
    /// Ring buffer of the most recent output; position is where the next byte goes, and it wraps to
    /// 0 at size.
    /// </summary>
    private sealed class OutputWindow
    {
        private byte[] buffer;
        private int position;
        internal int size;
        internal long totalWritten;

        internal OutputWindow(int windowSize)
        {
            size = windowSize;
            buffer = new byte[windowSize];
        }

        internal void WriteByte(byte value)
        {
            buffer[position++] = value;
            if (position >= size)
            {
                position = 0;
            }
            totalWritten++;
        }

        /// <summary>
        /// Copies into the ring and splits at the end when needed: with size 10, position 8 and
        /// count 5, two bytes go to 8 and 9, three go to 0 through 2, and position becomes 3.
        /// </summary>
        internal void Write(byte[] data, int offset, int count)
        {
            totalWritten += count;
            if (count >= size)
            {
                Array.Copy(data, offset, buffer, 0, size);
                position = 0;
                return;
            }

            if (position + count > size)
            {
                int firstPart = size - position;
                int secondPart = position + count - size;
                Array.Copy(data, offset, buffer, position, firstPart);
                Array.Copy(data, offset + firstPart, buffer, 0, secondPart);
                position = secondPart;
                return;
            }

            Array.Copy(data, offset, buffer, position, count);
            position += count;
            if (position == size)
            {
                position = 0;
            }
        }

        /// <summary>
        /// Returns length bytes starting distance bytes behind position, wrapping to the end of the
        /// array when needed: with size 10, position 2, distance 5 and length 4, tail is 3, so
        /// bytes 7 to 9 are taken and then byte 0. CopyPending keeps length no larger than
        /// distance, so the read stops at or before position.
        /// </summary>
        internal byte[] ReadFromHistory(int distance, int length)
        {
            byte[] result = new byte[length];
            if (position < distance)
            {
                int tail = distance - position;
                if (tail >= length)
                {
                    Array.Copy(buffer, size - tail, result, 0, length);
                    return result;
                }
                Array.Copy(buffer, size - tail, result, 0, tail);
                Array.Copy(buffer, 0, result, tail, length - tail);
                return result;
            }

            Array.Copy(buffer, position - distance, result, 0, length);
            return result;
        }
    }
}
