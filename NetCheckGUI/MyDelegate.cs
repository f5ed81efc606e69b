using System.ComponentModel;

namespace NetCheckGUI {
  /// <summary>
  /// プログレスバー表示用のアクション群
  /// </summary>
  /// <param name="bgworker"></param>
  /// <param name="progress"></param>
  internal delegate void MyDelegate(BackgroundWorker bgWorker, int progress);
}
