-- Schema of graber.db beside this file: an SQLite database encrypted by SQLite3 Multiple Ciphers
-- (its default cipher) with the password that WeChat.Panels.cs opens it with. Built by running this
-- file through System.Data.SQLite with that password; it ships empty.

-- The saved articles: WeChat.Panels.cs lists title and reads column 1 (content) of a title's row.
CREATE TABLE mtable (title TEXT, content TEXT, id INTEGER, type INTEGER, savetime TEXT);

-- The picture addresses (Url_Save) that WeChat.Panels.cs reads back as pic_url.
CREATE TABLE mpic (pic_url TEXT, id INTEGER, savetime TEXT);
