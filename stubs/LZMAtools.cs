// Stand-in for the LZMA plug-in's LZMAtools: the LZMA "alone" layout (5 property bytes, the 8-byte
// uncompressed length, then the stream), handing on to SharpCompress's LZMA coder.
using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

public static class LZMAtools
{
    public static byte[] CompressByteArrayToLZMAByteArray(byte[] data)
    {
        MemoryStream output = new MemoryStream();
        byte[] properties;
        MemoryStream body = new MemoryStream();
        using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(false), false, body))
        {
            lzma.Write(data, 0, data.Length);
            properties = lzma.Properties;
        }
        output.Write(properties, 0, 5);
        output.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
        output.Write(body.ToArray(), 0, (int)body.Length);
        return output.ToArray();
    }

    public static byte[] DecompressLZMAByteArrayToByteArray(byte[] data)
    {
        byte[] properties = new byte[5];
        Array.Copy(data, properties, 5);
        long length = BitConverter.ToInt64(data, 5);
        byte[] result = new byte[length];
        using (LzmaStream lzma = new LzmaStream(properties, new MemoryStream(data, 13, data.Length - 13), data.Length - 13, length))
        {
            int read = 0;
            while (read < length)
            {
                int n = lzma.Read(result, read, (int)(length - read));
                if (n == 0) throw new InvalidDataException("LZMA data ends early");
                read += n;
            }
        }
        return result;
    }
}
