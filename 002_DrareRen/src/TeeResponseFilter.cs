/*
 * A CefSharp response filter that passes each chunk of a response body through unchanged and also
 * copies it into a stream given at construction. CefSharp calls Filter repeatedly as data arrives.
 * The caller keeps ownership of the capture stream, because Dispose only sets a flag.
 */
using System;
using System.IO;
using CefSharp;

public class TeeResponseFilter : IResponseFilter
{
    //声明一个输入输出流
    private Stream captureStream;
    private bool disposed;

    public TeeResponseFilter(Stream stream)
    {
        this.captureStream = stream;
    }

    bool IResponseFilter.InitFilter()
    {
        return true;
    }

    FilterStatus IResponseFilter.Filter(Stream dataIn, out long dataInRead, Stream dataOut, out long dataOutWritten)
    {
        try
        {
            if (dataIn == null)
            {
                dataInRead = 0;
                dataOutWritten = 0;
                return FilterStatus.Done;
            }

            // The copy is capped by the output space. For example, 10000 bytes in with 8192 bytes
            // of room writes 8192 and returns NeedMoreData.
            dataOutWritten = Math.Min(dataIn.Length, dataOut.Length);
            dataInRead = dataOutWritten;

            var buffer = new byte[dataOutWritten];
            dataIn.Read(buffer, 0, (int)dataOutWritten);

            //写数据到指定流
            dataOut.Write(buffer, 0, (int)dataOutWritten);

            // The capture stream receives exactly the bytes written to dataOut, in the same order.
            captureStream.Write(buffer, 0, (int)dataOutWritten);

            if (dataOutWritten < dataIn.Length)
            {
                return FilterStatus.NeedMoreData;
            }

            return FilterStatus.Done;
        }
        catch
        {
            // On any exception the filter reports that nothing was consumed or written, and it
            // finishes.
            dataInRead = 0;
            dataOutWritten = 0;
            return FilterStatus.Done;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        if (!this.disposed)
        {
            this.disposed = true;
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
    }
}
