/*
 * Passes a response body through to the browser unchanged while writing the same bytes into a
 * caller-supplied stream, so the body can be read afterwards. Each Filter call moves as many bytes
 * as both buffers allow and asks for another call until the input is drained.
 */
using System;
using System.IO;
using System.Linq;
using CefSharp;

public class CopyResponseFilter : IResponseFilter, IDisposable
{
    /// <summary>
    /// Receives every byte that passes through. The filter writes to it but never closes or
    /// disposes it, so the caller keeps ownership.
    /// </summary>
    Stream dataToCopy;

    bool IsDisposed = false;

    public CopyResponseFilter(Stream stream)
    {
        dataToCopy = stream;
    }

    bool IResponseFilter.InitFilter()
    {
        // Returning true keeps the filter active for this response.
        return true;
    }

    FilterStatus IResponseFilter.Filter(Stream input, out long dataIn, Stream output, out long dataOut)
    {
        try
        {
            if (input == null) //This seems to happen if the response body is empty.
            {
                dataOut = 0;
                dataIn = 0;

                return FilterStatus.Done;
            }

            // Copies only as much as fits. With 10000 bytes waiting and room for 4096, 4096 bytes
            // move now and NeedMoreData asks for another call.
            dataIn = Math.Min(input.Length, output.Length);
            dataOut = dataIn;

            var buffer = new byte[dataIn];

            input.Read(buffer, 0, (int)dataIn);
            output.Write(buffer, 0, (int)dataIn);

            dataToCopy.Write(buffer, 0, (int)dataIn);

            if (dataIn < input.Length)
            {
                return FilterStatus.NeedMoreData;
            }

            return FilterStatus.Done;
        }
        catch
        {
            // On any failure while copying, nothing is reported as consumed and filtering ends,
            // instead of the exception reaching the browser.
            dataOut = 0;
            dataIn = 0;

            return FilterStatus.Done;
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        // Only the flag changes; the copy stream is left open for its owner.
        if (!IsDisposed)
        {
            IsDisposed = true;
        }
    }

    public void Dispose()

    {
        Dispose(true);
    }
}
