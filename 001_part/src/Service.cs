/*
 * Exposes the UpdateService base class under the lowercase name service, adding nothing.
 */
using System.Web;
using SydeLio;

public class service : UpdateService {

    public service() {
    }

}
