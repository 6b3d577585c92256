using System.Runtime.InteropServices;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Services;

namespace olTemplatePhrases
{
    /// <summary>
    /// Command factory of the template preview, registered in place of the editor's own factory.
    /// Every command is made by the factory it wraps, so the preview's editing keys and menu work as
    /// they do in a plain editor.
    /// </summary>
    [ComVisible(false)]
    internal class CustomRichEditCommandFactoryService : IRichEditCommandFactoryService
    {
        private readonly IRichEditCommandFactoryService service;

        public CustomRichEditCommandFactoryService(RichEditControl control, IRichEditCommandFactoryService service)
        {
            this.service = service;
        }

        public RichEditCommand CreateCommand(RichEditCommandId id)
        {
            return service.CreateCommand(id);
        }
    }
}
