/*
 * Dispose(true) runs IDisposable_Dispose, which calls DlManAppModel_Delete, and finalization is
 * suppressed afterwards.
 */
using System;

public partial class DlManApp
{
	protected virtual void Dispose(bool disposing)
    {
		if (disposing) 
        {
            IDisposable_Dispose();
		}
	}

    public void Dispose()
    {
        Dispose(true);

        // Garbage Collectorに破棄処理を抑止してもらいます。
        // ファイナライザによるオブジェクトの回収処理を抑止することにより、
        // Disposeで一回だけ処理するようにします。 
        GC.SuppressFinalize(this);
    }
}
