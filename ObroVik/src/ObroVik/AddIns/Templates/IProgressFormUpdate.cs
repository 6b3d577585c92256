/*
 * Describes a progress dialog that can be shown, updated with hint text, a caption and a value
 * against a maximum, then closed; it also exposes a WebClient.
 */
namespace ObroVik.AddIns.Templates
{
    using System.Net;
    public interface IProgressFormUpdate
    {
        void CloseDialog();

        string HintText
        {
            get;
            set;
        }

        string Text
        {
            get;
            set;
        }

        void SetProgressValue(int pValue, int maxValue);

        WebClient Client
        {
            get;
            set;
        }

        void Show();
    }
}
