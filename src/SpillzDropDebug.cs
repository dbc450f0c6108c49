/*
 * Debug menu that adds one game page. It clones the page template under the page holder, attaches
 * the page component, sets the page title and registers the page in the page list.
 */
using Core.Debugging;
using Core.Debugging.Live;
using Core.Localisation;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class SpillzDropDebug : EllavioDebugMenu {

    protected override void Start() {
        base.Start();
    }

    protected override void AddProjectPages() {
        GameObject newPage = Instantiate(m_debugPage, m_pageHolder.transform);
        SpillDropDebugPage componentisedPage = newPage.AddComponent<SpillDropDebugPage>();
        componentisedPage.Config("Doodle Balls");
        m_pages.Add(componentisedPage);
    }
}
