/*
 * Holds a returned object and drops the reference on Dispose. m_disposed makes repeated calls do
 * nothing, and SuppressFinalize skips the finalizer once disposed.
 */
using System;

public class OutParam : IDisposable
{
    public object ReturnValue;

    private bool m_disposed;

    public OutParam() { }

    public void Dispose()  
    {
        Dispose(true);
        GC.SuppressFinalize(this);  
    }

    private void Dispose(bool disposing)
    {
        if (!m_disposed)
        {
            this.ReturnValue = null;
            m_disposed = true;
        }   
    }

    ~OutParam() 
    {
        Dispose(false);  
    }
}
