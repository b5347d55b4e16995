/*
 * Refreshes the catalog data with no UI. Update waits in state 0 until the shared
 * buildSaveStructure flag is set, then queries the server. When DownloadProductFile finishes, it
 * loads the saved XML, deletes image files that no product references, clears the flag and ends at
 * -1. It shows no message when the request fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KatalogUpdate : Katalog_Base
{
    int urut;

    public override IEnumerator connectToSQL()
    {
        yield return StartCoroutine(base.connectToSQL());
        if (wwwReturnSQL != null)
        {
            if (wwwReturnSQL.error == null)
                StartCoroutine(DownloadProductFile(wwwReturnSQL.text));
        }
    }

    public override IEnumerator DownloadProductFile(string newHashCode)
    {
        yield return StartCoroutine(base.DownloadProductFile(wwwReturnSQL.text));
        urut = 70;
    }

    void Update()
    {
        switch (urut)
        {
            case 0:
                if (buildSaveStructure)
                {
                    StartCoroutine(connectToSQL());
                    urut = -1;
                }
                break;
            case 70:
                loadDataProducts();
                urut = 71;
                break;
            case 71:
                if (isLoadDone())
                {
                    removeAllUnidentifiedData();
                    buildSaveStructure = false;
                    urut = -1;
                }
                break;
        }
    }
}
